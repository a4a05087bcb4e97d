/*
 * Reports a clicked shelf item's sprite to the shopping controller.
 */
using UnityEngine;

public class ShopItemController : MonoBehaviour
{
    private void OnMouseDown()
    {
        ShoppingController.Instance.CheckClickedItem(GetComponent<SpriteRenderer>().sprite);
    }
}
