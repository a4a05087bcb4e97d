using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.U2D;
using UnityEngine.UI;
using Inventory;

public static partial class Scenes
{
    static readonly string[] Countries =
    {
        "Slovakia", "Czechia", "Poland", "Germany", "Denmark", "Netherlands", "Belgium", "France",
        "Spain", "Portugal", "Italy", "Switzerland", "Slovenia", "Austria", "Hungary",
    };

    /// <summary>
    /// The board, all under one root that BoardSceneController hides while a scene runs over it.
    /// Objects whose Start must run before another hides them are made first.
    /// </summary>
    static void Board()
    {
        var board = Make("Board");
        Set(Make("Board controller").AddComponent<BoardSceneController>(), ("board", board));

        var cam = MainCamera(board);
        var map = Sprite("Map", board, 0, 0, Blank("Map", 40, 24));
        var zoom = cam.gameObject.AddComponent<NewBehaviourScript>();
        zoom.zoomMultiplier = 4;
        zoom.maxZoom = 8;
        zoom.minZoom = 2;
        zoom.smoothTime = 0.25f;
        Set(zoom, ("cam", cam), ("mapRenderer", map));

        var sfxObject = Make("Board sounds", board);
        var sfx = Set(sfxObject.AddComponent<BoardSFXController>(), ("sfx", new BoardSFXController.SFX
        {
            click = Sound("Click", sfxObject), watchSpin = Sound("Watch spin", sfxObject), boyStep = Sound("Boy step", sfxObject),
            girlStep = Sound("Girl step", sfxObject), uiSlide = Sound("UI slide", sfxObject), destroyItem = Sound("Destroy item", sfxObject),
            taxiCoupon = Sound("Taxi coupon", sfxObject), planeTicket = Sound("Plane ticket", sfxObject), identitySwitch = Sound("Identity switch", sfxObject),
        }));
        Button ClickButton(string name, GameObject parent, params UnityAction[] calls) => Button(name, parent, calls.Prepend(sfx.Click).ToArray());

        var player = Make("Player", Make("Player", board)).AddComponent<MoveToWaypoint>();
        var enemy = Make("Enemy", Make("Enemy", board)).AddComponent<MoveToWaypoint>();
        var watch = Image("Watch", board);
        Sprite locked = Blank("Locked"), unlocked = Blank("Unlocked"), arrow = Blank("Arrow");
        for (int i = 0; i < Countries.Length; i++)
        {
            float angle = (90 - 24 * i) * Mathf.Deg2Rad;
            var tile = Make(Countries[i], board, 6 * System.MathF.Cos(angle), 6 * System.MathF.Sin(angle));
            tile.tag = "CountryTile";
            Sprite("HereHereArrow", tile, 0, 0.8f, arrow);
            Sprite("Circle", tile, 0, 0, locked);
            var handler = tile.AddComponent<MoveToCountryTileHandler>();
            handler.countryIndex = i;
            handler.animator = tile.AddComponent<Animator>();
            Set(handler, ("player", player.gameObject), ("enemy", enemy.gameObject), ("spriteLocked", locked), ("spriteUnlocked", unlocked), ("watchGameObject", watch.gameObject));
        }
        foreach (var (pawn, look) in new[] { (player, "Boy"), (enemy, "Girl") })
        {
            pawn.gameObject.AddComponent<SpriteRenderer>().sprite = Blank(look, 0.6f, 0.9f);
            pawn.moveSpeed = 3;
            pawn.animator = pawn.gameObject.AddComponent<Animator>();
            Set(pawn, ("sfxController", sfx));
        }

        var spin = watch.gameObject.AddComponent<WatchSpin>();
        (spin.fastSpins, spin.slowSpins, spin.slowestSpins) = (2, 1, 1);
        (spin.fastSpinDuration, spin.slowSpinDuration, spin.slowestSpinDuration) = (0.3f, 0.6f, 1.2f);
        spin.player = player.gameObject;
        Set(spin, ("sprites", Enumerable.Range(1, 6).Select(n => Blank(n.ToString())).ToArray()), ("sfxController", sfx));
        watch.sprite = Blank("1");
        var watchAnimation = watch.gameObject.AddComponent<WatchAnimation>();
        watchAnimation.watchAnimator = watch.gameObject.AddComponent<Animator>();
        Set(watchAnimation, ("sfxController", sfx));

        var coins = Make("Coins controller", board, ui: true).AddComponent<CoinsController>();
        coins.coinsText = Text("Coins", coins.gameObject);
        coins.coinsChangeTextPositive = Text("Coins gained", coins.gameObject);
        coins.coinsChangeTextNegative = Text("Coins spent", coins.gameObject);

        FridgeMagnetsManager Fridge(string name)
        {
            var fridge = Image(name, board).gameObject;
            foreach (var country in Countries) Image(country, fridge, Blank(country)).gameObject.SetActive(false);
            var slide = ClickButton("Button", fridge).gameObject.AddComponent<FridgeAnimation>();
            Set(slide, ("fridgeAnimator", fridge.AddComponent<Animator>()));
            slide.GetComponent<Button>().onClick.AddListener(slide.SlideFridge);
            return fridge.AddComponent<FridgeMagnetsManager>();
        }
        FridgeMagnetsManager playerFridge = Fridge("Player fridge"), enemyFridge = Fridge("Enemy fridge");
        Set(enemy.gameObject.AddComponent<EnemyMoveController>(), ("enemyFridge", enemyFridge));

        var itemsAtlas = new SpriteAtlas(new[] { "Umbrella", "Sunglasses", "Guidebook", "Phrasebook" }.Select(n => Blank(n)).ToArray());
        var backpack = Image("Backpack", board).gameObject;
        var items = Set(Make("Items", board).AddComponent<ItemsManager>(), ("itemsAtlas", itemsAtlas),
            ("backpackSlots", Enumerable.Range(1, 6).Select(n => Image("Backpack slot " + n, backpack)).ToArray()));
        ClickButton("Close backpack", backpack, () => backpack.SetActive(false));
        backpack.SetActive(false);

        var turn = Make("Turn controller", board, ui: true);
        var arrival = Image("Arrival", turn).gameObject;
        var buy = ClickButton("Buy magnet button", arrival);
        var buyMagnet = Set(buy.gameObject.AddComponent<BuyMagnetButton>(), ("boyFridge", playerFridge), ("girlFridge", enemyFridge));
        buyMagnet.player = player;
        buy.onClick.AddListener(buyMagnet.BuyMagnetPlayer);
        buy.onClick.AddListener(() => buy.gameObject.SetActive(false));
        var turnController = turn.AddComponent<TurnController>();
        ClickButton("Event button", arrival, turnController.OnEventChosen);
        turnController.player = player;
        turnController.arrivalScreen = arrival;
        turnController.currentCountry = Text("Country", arrival);
        turnController.magnetButton = buy;
        turnController.endTurnButton = ClickButton("End turn", turn, enemy.GetComponent<EnemyMoveController>().SimulateTurn, turnController.HideEndTurnUIElements);
        Set(turnController, ("boyFridge", playerFridge));

        var events = Make("Events", board, ui: true);
        var flip = events.AddComponent<FlipCard>();
        var eventController = events.AddComponent<EventController>();
        var postcard = Make("Postcard", events, ui: true);
        var front = Make("Card front", postcard, ui: true);
        var display = front.AddComponent<EventCardDisplay>();
        display.nameText = Text("Card name", front);
        display.descriptionText = Text("Card text", front);
        display.locationText = Text("Card place", front);
        display.player = player;
        var options = Make("Options panel", front, ui: true).AddComponent<OptionsPanel>();
        var optionButtons = Enumerable.Range(0, 3).Select(i => ClickButton("Option " + (i + 1), options.gameObject, () => options.ChooseOption(i))).ToArray();
        Set(options, ("optionButtons", optionButtons), ("optionTexts", optionButtons.Select(b => b.gameObject.AddComponent<Text>()).ToArray()));
        eventController.chooseButton = ClickButton("Choose", front, eventController.SetEventResolution, flip.StartFlipAnimation);
        eventController.playButton = ClickButton("Play", front, eventController.loadMinigame, flip.StartFlipAnimation);
        var back = Make("Card back", postcard, ui: true);
        var resolution = back.AddComponent<EventResolutionDisplay>();
        resolution.resolutionText = Text("Card result", back);
        ClickButton("Continue", back, eventController.EndEvent, turnController.ShowEndTurnUIElements);
        back.SetActive(false);
        postcard.SetActive(false);
        flip.rectTransform1 = (RectTransform)front.transform;
        flip.rectTransform2 = (RectTransform)back.transform;
        flip.textOnSecondRect = resolution.resolutionText;
        eventController.eventPostcard = postcard;
        Set(eventController, ("eventDisplay", display), ("resolutionDisplay", resolution), ("optionsPanel", options), ("itemsManager", items));

        var report = Image("Enemy report", board).gameObject;
        Image Framed(string frame, string image) => Image(image, Image(frame, report).gameObject);
        Set(report.AddComponent<EnemyTurnReportController>(), ("reportTextMagnet", Tmp("Report magnet", report)), ("reportTextMoney", Tmp("Report coins", report)),
            ("reportTextItem", Tmp("Report item", report)), ("imageMagnet", Framed("Magnet frame", "Magnet image")), ("imageItem", Framed("Item frame", "Item image")),
            ("atlasItems", itemsAtlas), ("atlasMagnets", new SpriteAtlas(Countries.Select(c => Blank(c)).ToArray())));
        ClickButton("Close report", report, report.GetComponent<EnemyTurnReportController>().DisableAllReportPanels);

        var inventoryButton = ClickButton("Inventory", board, () => backpack.SetActive(true));
        Set(Make("Inventory controller", board).AddComponent<InventoryController>(), ("slideOutInventoryButton", inventoryButton));
        GameObject Final(string name, string text)
        {
            var panel = Image(name, board).gameObject;
            Text(name + " text", panel, text);
            panel.SetActive(false);
            return panel;
        }
        Set(Make("End game", board).AddComponent<EndGameController>(), ("winBoard", Final("Win board", "You won!")), ("loseBoard", Final("Lose board", "You lost...")),
            ("endTurnButton", turnController.endTurnButton.gameObject), ("inventoryButton", inventoryButton.gameObject));

        var loader = board.AddComponent<SceneLoader>();
        ClickButton("Options", board, () => loader.LoadScene("InGameOptionsScene"));
        foreach (var (direction, y) in new[] { ("left", 3.5f), ("right", -3.5f) })
        {
            var pigeon = Sprite("Pigeon " + direction, board, 0, y, Blank("Pigeon", 0.8f, 0.5f)).gameObject.AddComponent<PigeonFly>();
            pigeon.flyDirection = direction;
            pigeon.flySpeed = 2;
        }
    }
}
