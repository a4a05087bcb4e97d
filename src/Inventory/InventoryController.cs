using UnityEngine;
using UnityEngine.UI;


namespace Inventory
{
    /// <summary>
    /// An object that controls the slide-out inventory button.
    /// </summary>
    public class InventoryController : MonoBehaviour
    {
        #region Serialized values

        [SerializeField]
        private Button slideOutInventoryButton;

      #endregion

    /// <summary>
    /// Do at game start.
    /// </summary>
    private void Start()
        {
            // Subscribe before forcing the hidden state, so the button starts hidden until an
            // event asks to show it.
            EventsTurns.onSettingInventoryButton.Add(SetButton);
            SetButton(false);

        }

        private void OnDestroy()
        {
            // Unsubscribe so the shared event stops calling this object once destroyed.
            EventsTurns.onSettingInventoryButton.Remove(SetButton);
        }

        private void SetButton(bool state)
        {
            slideOutInventoryButton.gameObject.SetActive(state);
        }

    }
}
