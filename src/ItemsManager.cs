using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Hands out random items of the items atlas: into the player's backpack, and to the enemy when it
/// wins a minigame.
/// </summary>
public class ItemsManager : MonoBehaviour
{
    [SerializeField] private SpriteAtlas itemsAtlas;
    /// <summary>
    /// The backpack's slots, filled in order; a full backpack takes no more items.
    /// </summary>
    [SerializeField] private Image[] backpackSlots;

    void Start()
    {
        EventsTurns.onEnemyWonMiniGame.Add(AddEnemyItem);
    }

    private void OnDestroy()
    {
        EventsTurns.onEnemyWonMiniGame.Remove(AddEnemyItem);
    }

    public void AddPlayerItem()
    {
        foreach (var slot in backpackSlots)
        {
            if (slot.sprite == null)
            {
                slot.sprite = RandomItem();
                return;
            }
        }
    }

    private void AddEnemyItem()
    {
        EventsTurns.onEnemyAquireItem.Publish(RandomItem().name);
    }

    private Sprite RandomItem()
    {
        Sprite[] sprites = new Sprite[itemsAtlas.spriteCount];
        itemsAtlas.GetSprites(sprites);
        return sprites[Random.Range(0, sprites.Length)];
    }
}
