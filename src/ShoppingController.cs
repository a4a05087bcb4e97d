/*
 * Runs the shopping minigame: Start loads a pool of food sprites, deals distinct ones to the
 * shopping list and then to the shelf, and copies every list sprite onto a distinct shelf slot so
 * each wanted item can be found. Clicks arrive through CheckClickedItem and compare sprites by
 * reference; five matches publish a win, and TimerScript calls TriggerLose when time runs out.
 * Both outcomes publish the return to the board with this scene's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShoppingController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts' Start methods and clicks can reach this instance.
    /// </summary>
    public static ShoppingController Instance;
    
    [SerializeField] private GameObject shopShelf;
    [SerializeField] private GameObject shoppingList;

    List<Sprite> _foodSprites;
    List<SpriteRenderer> _shelfItems;
    List<SpriteRenderer> _shoppingListItems;
    [SerializeField] private Sprite checkmark;
    private int _boughtItemsNumber;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        LoadAllFoodSprites();
        CreateShoppingList();
        FillShopShelves();
    }

    public void CheckClickedItem(Sprite clickedSprite)
    {
        foreach (var itemSpriteRenderer in _shoppingListItems)
        {
            if (itemSpriteRenderer.sprite == clickedSprite)
            {
                // Swapping in the checkmark stops a second click on the same item from counting
                // again.
                itemSpriteRenderer.sprite = checkmark;
                _boughtItemsNumber++;
                break;
            }
        }

        if (_boughtItemsNumber == 5)
        {
            TriggerWin();
        }
    }

    private void TriggerWin()
    {
        EventsResolutions.onMinigameResolution.Publish(true);
        EventsResolutions.onEnteringMainBoard.Publish("MinigameShoppingScene");
    }

    public void TriggerLose()
    { 
        shopShelf.SetActive(false);
        shoppingList.SetActive(false);
        EventsResolutions.onMinigameResolution.Publish(false);
        EventsResolutions.onEnteringMainBoard.Publish("MinigameShoppingScene");
    }

    private void LoadAllFoodSprites()
    {
        _foodSprites = new List<Sprite>(Resources.LoadAll<Sprite>("MinigameShopping/FoodItems/drinks"));
        _foodSprites.AddRange(Resources.LoadAll<Sprite>("MinigameShopping/FoodItems/fruits"));
        _foodSprites.AddRange(Resources.LoadAll<Sprite>("MinigameShopping/FoodItems/general-food"));
        _foodSprites.AddRange(Resources.LoadAll<Sprite>("MinigameShopping/FoodItems/sweets"));
        _foodSprites.AddRange(Resources.LoadAll<Sprite>("MinigameShopping/FoodItems/vegetables"));
    }

    private void CreateShoppingList()
    {
        // GetComponentsInChildren lists the root's own renderer first when it has one; removing
        // index 0 drops that first entry, leaving the item slots.
        _shoppingListItems = new List<SpriteRenderer>(shoppingList.GetComponentsInChildren<SpriteRenderer>());
        _shoppingListItems.RemoveAt(0);
        ChooseShoppingListSprites();
    }

    private void ChooseShoppingListSprites()
    {
        foreach (var item in _shoppingListItems)
        {
            int randomSprite = Random.Range(0, _foodSprites.Count);
            item.sprite = _foodSprites[randomSprite];
            // Each drawn sprite leaves the pool, so list and shelf sprites never repeat; the pool
            // must hold at least as many sprites as list and shelf slots together.
            _foodSprites.RemoveAt(randomSprite);
        }
    }

    private void FillShopShelves()
    {
        _shelfItems = new List<SpriteRenderer>(shopShelf.GetComponentsInChildren<SpriteRenderer>());
        _shelfItems.RemoveAt(0);
        foreach (var item in _shelfItems)
        {
            int randomSprite = Random.Range(0, _foodSprites.Count);
            item.sprite = _foodSprites[randomSprite];
            _foodSprites.RemoveAt(randomSprite);
        }

        AddShoppingListItemsToShelves();
    }

    private void AddShoppingListItemsToShelves()
    {
        List<int> randomIndexes = new List<int>();
        for (int i = 0; i < _shoppingListItems.Count; i++)
        {
            int randomIndex = Random.Range(0, _shelfItems.Count);
            // Redraws until unused, so each list item gets its own shelf slot; this needs at least
            // as many shelf slots as list items.
            while (randomIndexes.Contains(randomIndex))
            {
                randomIndex = Random.Range(0, _shelfItems.Count);
            }
            randomIndexes.Add(randomIndex);
        }

        for (int i = 0; i < randomIndexes.Count; i++)
        {
            _shelfItems[randomIndexes[i]].sprite = _shoppingListItems[i].sprite;
        }
    }
}
