using System.Linq;
using Minigames.Packing.Scripts;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public static partial class Scenes
{
    static SpriteAtlas Atlas(params Sprite[] sprites) => new SpriteAtlas(sprites);

    /// <summary>The items spawn in the frame at (-5, 0); the suitcase spans (-0.5, -2.5) to (6.5, 2.5).</summary>
    static void Packing()
    {
        MainCamera(null);
        Make("Game end").AddComponent<GameEndStateController>();
        var ui = Make("UI", ui: true);
        var controller = ui.AddComponent<UIController>();
        Set(controller, ("buttonImage", Button("Leave", ui, controller.ExitToMainGame).GetComponent<Image>()),
            ("stopSign", Blank("Stop sign")), ("letsGoSign", Blank("Go sign")), ("checkButton", Button("Check", ui, controller.CheckPackingState)));
        var sfx = Make("SFX");
        Set(sfx.AddComponent<SFXControllerPackingMinigame>(), ("correct", Sound("Correct", sfx)), ("incorrect", Sound("Incorrect", sfx)));
        var text = Tmp("Timer", ui);
        var timer = Set(text.gameObject.AddComponent<TimerScriptPacking>(), ("timeLeft", 60f), ("timerTxt", text));
        var tutorial = Make("Tutorial", ui, ui: true);
        var pager = tutorial.AddComponent<TutorialControllerPacking>();
        var pages = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pages[i] = Make("Page " + (i + 1), tutorial, ui: true);
            if (i > 0) Button("Previous", pages[i], pager.LoadPrevPage);
            if (i < 2) Button("Next", pages[i], pager.LoadNextPage);
            else Button("Close", pages[i], pager.CloseTutorial, () => timer.SetTimerOn(true));
            pages[i].SetActive(i == 0);
        }
        Set(pager, ("pages", pages));
        var green = Blank("Green frame", 3, 3);
        var frame = Sprite("Frame", null, -5, 0, green).gameObject;
        frame.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
        Set(frame.AddComponent<FrameCollisionController>(), ("greenFrame", green), ("redFrame", Blank("Red frame", 3, 3)));
        var suitcase = Sprite("Suitcase", null, 3, 0, Blank("Suitcase", 7, 5)).gameObject.AddComponent<BoxCollider2D>();
        suitcase.size = new Vector2(7, 5);
        suitcase.gameObject.AddComponent<PlacementController>();
        var item = Make("Item", null, -5, 0);
        item.AddComponent<SpriteRenderer>();
        item.AddComponent<PolygonCollider2D>();
        item.AddComponent<ObjectCollisionController>();
        item.AddComponent<RotationController>();
        item.tag = "ObjectToPackIntoTheSuitcase";
        item.layer = 8;
        Set(Make("Items").AddComponent<ItemsSpawnController>(), ("suitcaseCollider", suitcase), ("_itemPrefabTemplate", Engine.Prefab(item)),
            ("_itemsAtlases", new[]
            {
                Atlas(Blank("Socks"), Blank("Camera", 1.5f, 0.8f), Blank("Book", 0.8f, 1.2f)),
                Atlas(Blank("Shirt", 1.4f, 1), Blank("Hat", 1, 0.6f), Blank("Shoes", 1.2f, 0.8f), Blank("Passport", 0.6f, 1.2f)),
            }));
        Set(Make("Drag").AddComponent<DragAll>(), ("movableLayers", (LayerMask)(1 << 8)));
    }

    /// <summary>Characters are named after their sprites and stand at y -2, spread across the view.</summary>
    static void Names()
    {
        MainCamera(null);
        string[] names = { "Anna", "Boris", "Clara", "David", "Eva", "Filip" };
        SpriteAtlas Sprites(float w, float h) => Atlas(names.Select(n => Blank(n, w, h)).ToArray());
        GameObject Template(string name, bool character = false)
        {
            var g = Make(name);
            g.AddComponent<SpriteRenderer>();
            if (character)
            {
                g.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 2.5f);
                g.AddComponent<NamesCharacterController>();
            }
            return Engine.Prefab(g);
        }
        var ui = Make("UI", ui: true);
        var sfx = Make("SFX");
        Set(sfx.AddComponent<MinigameNamesSFXController>(), ("clickCorrect", Sound("Correct", sfx)), ("clickIncorrect", Sound("Incorrect", sfx)));
        var manager = Make("Names").AddComponent<MinigameNamesManager>();
        manager.numberOfObjects = 4;
        Set(manager, ("charactersAtlas", Sprites(1.5f, 2.5f)), ("nameBubblesAtlas", Sprites(1.6f, 0.8f)), ("ticketsAtlas", Sprites(3, 1.5f)),
            ("characterPrefab", Template("Character", true)), ("nameBubblePrefab", Template("Name bubble")), ("ticketPrefab", Template("Ticket")),
            ("timerSlider", Make("Timer", ui, ui: true).AddComponent<Slider>()), ("score", Tmp("Score", ui)),
            ("Instruction1", Tmp("Instruction 1", ui, "Remember the travellers' names.")),
            ("Instruction2", Tmp("Instruction 2", ui, "Click the traveller named on the ticket.")), ("SFX", sfx));
    }

    /// <summary>Shelf slots "Slot 1".."Slot 10" in two rows; the list entries "List 1".."List 5".</summary>
    static void Shopping()
    {
        MainCamera(null);
        var shelf = Sprite("Shelf", null, -1.5f, 0, Blank("Shelf", 11, 5)).gameObject;
        for (int i = 0; i < 10; i++)
        {
            var slot = Sprite("Slot " + (i + 1), shelf, -4 + i % 5 * 2, i < 5 ? 1 : -1, null).gameObject;
            slot.AddComponent<BoxCollider2D>();
            slot.AddComponent<ShopItemController>();
        }
        var list = Sprite("Shopping list", null, 6.5f, 0, Blank("Shopping list", 2, 6)).gameObject;
        for (int i = 0; i < 5; i++) Sprite("List " + (i + 1), list, 0, 2.2f - i * 1.1f, null);
        Set(Make("Shop").AddComponent<ShoppingController>(), ("shopShelf", shelf), ("shoppingList", list), ("checkmark", Blank("Checkmark")));
        var text = Tmp("Timer", Make("UI", ui: true));
        Set(text.gameObject.AddComponent<TimerScript>(), ("timeLeft", 60f), ("timerTxt", text));
    }
}
