using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardTests : GameTest
{
    [Fact]
    public void PlayStartsTheBoardAndExitQuits()
    {
        // Exit is checked before Play, so quitting works from the main menu with no game started.
        Run("click Exit");
        Assert.True(Host.quit);
        Run("click Play");
        // A new game starts with 50 coins, which the coin sums in the other tests rely on.
        Assert.Equal("50", Text("Coins"));
        Assert.False(Get<Animator>("Watch").GetBool("isHidden"));
    }

    [Fact]
    public void TutorialHidesEachButtonAtItsEnd()
    {
        // The tutorial opens on its first page, where there is nothing to go back to.
        Assert.False(Shown("Previous"));
        Run("click Next");
        Assert.True(Shown("Previous") && Shown("Next"));
        Run("click Next");
        // The third page is the last one, so Next hides there.
        Assert.Equal("Come home", Text("Tutorial title"));
        Assert.False(Shown("Next"));
        Run("click Previous");
        Assert.Equal("Buy magnets", Text("Tutorial title"));
    }

    [Fact]
    public void SavedVolumeIsRestoredAtTheNextStartAndInTheOptions()
    {
        Run("slide Volume 0.3");
        // Sliding already sets the listener volume, before Save is pressed.
        Assert.Equal(0.3f, AudioListener.volume);
        Run("click Save");
        // Starting again shows that the saved value is read at start, not only kept in memory.
        Host.Start(1);
        Assert.Equal(0.3f, Get<Slider>("Volume").value);
        // The short wait lets the options screen appear before its slider is read.
        Run("click Play", "click Options", "wait 0.1");
        Assert.Equal(0.3f, Get<Slider>("Volume").value);
        Run("slide Volume 0.6", "click Save", "click Main menu", "wait 0.1");
        Assert.Equal(0.6f, Get<Slider>("Volume").value);
    }

    [Fact]
    public void OptionsOpenOverTheHiddenBoardAndBackReturns()
    {
        Run("click Play", "click Options", "wait 0.1");
        Assert.False(Shown("Board"));
        Run("click Back", "wait 0.1");
        Assert.True(Shown("Board"));
        // Passing true also finds inactive objects, so this proves the options controller is gone,
        // not just hidden.
        Assert.False(Object.FindObjectsOfType<VolumeController>(true).Any());
    }

    [Fact]
    public void TheWatchStopsOnTheRollAndUnlocksTilesThatManyStepsAway()
    {
        Run("click Play", "click Watch", "wait 5");
        // The watch sprite is named after the number rolled.
        int rolled = int.Parse(Get<Image>("Watch").sprite.name);
        var unlocked = Object.FindObjectsOfType<MoveToCountryTileHandler>()
            .Where(t => t.transform.Find("Circle").GetComponent<SpriteRenderer>().sprite.name == "Unlocked").Select(t => t.countryIndex);
        // A roll of r unlocks the tiles r and 15 - r; a roll of 4 unlocks 4 and 11.
        Assert.Equal(new[] { rolled, 15 - rolled }.OrderBy(i => i), unlocked.OrderBy(i => i));
        Assert.True(Get<AudioSource>("Watch spin").playCount > 0);
        // A six ends on the last sprite, where the watch's index wraps to 0.
        int seed = 0;
        // Range(1, 7) gives 1 to 6, so this finds the first seed whose first draw is a six.
        for (Random.InitState(seed); Random.Range(1, 7) != 6; Random.InitState(++seed)) { }
        // Seeding again makes the watch's own draw that six.
        Random.InitState(seed);
        Run("click Watch", "wait 5");
        Assert.Equal("6", Get<Image>("Watch").sprite.name);
        // Right tile 6 and left tile 15 - 6 = 9.
        Assert.Equal((6, 9), (Player.countryClickHandlerRight.countryIndex, Player.countryClickHandlerLeft.countryIndex));
    }

    [Fact]
    public void AClickedUnlockedTileWalksThePawnThereAndALockedOneDoesNot()
    {
        // Germany is not unlocked at the start, so the pawn must stay in Slovakia.
        Run("click Play", "click Germany", "wait 2");
        Assert.Equal("Slovakia", Player.currentCountry);
        WalkTo("Germany");
        Assert.Equal(Get<Transform>("Germany").position, Player.transform.position);
        Assert.Equal("Germany", Text("Country"));
        Assert.True(Get<AudioSource>("Boy step").playCount > 0);
    }

    [Fact]
    public void TheRouteCrossesSlovakiaBothWays()
    {
        Run("click Play");
        WalkTo("Hungary");
        Player.UnlockCountriesToMove(2);
        Run("click Czechia");
        // Both routes must pass through Slovakia before they reach the goal.
        WaitUntil(() => Player.transform.position == Get<Transform>("Slovakia").position);
        WaitUntil(() => Player.currentCountry == "Czechia");
        Player.UnlockCountriesToMove(3);
        Run("click Austria");
        WaitUntil(() => Player.transform.position == Get<Transform>("Slovakia").position);
        WaitUntil(() => Player.currentCountry == "Austria");
    }

    [Fact]
    public void BuyingAMagnetTakesItsCostAndShowsItBoughtOnTheFridge()
    {
        Run("click Play");
        WalkTo("Poland");
        Run("click Buy magnet button");
        // The Poland magnet costs 10: 50 - 10 = 40.
        Assert.Equal("40", Text("Coins"));
        // A bought magnet is drawn see-through until it is brought home.
        Assert.True(Magnet("Poland").color.a < 1);
        Assert.False(Shown("Buy magnet button"));
    }

    [Fact]
    public void TheBuyButtonHidesForAnOwnedABoughtOrATooDearMagnet()
    {
        Run("click Play");
        // Owning a magnet and having bought it are kept apart, and each hides the button.
        PlayerFridge.acquiredMagents["Poland"] = true;
        PlayerFridge.ShowMagnetBought("Italy");
        WalkTo("Poland");
        Assert.False(Shown("Buy magnet button"));
        WalkTo("Italy");
        Assert.False(Shown("Buy magnet button"));
        WalkTo("Spain");
        Assert.True(Shown("Buy magnet button"));
        // With 9 coins, France's magnet is too dear.
        CoinsController.instance.coins = 9;
        WalkTo("France");
        Assert.False(Shown("Buy magnet button"));
    }

    [Fact]
    public void HomeWithTheMagnetsNeededThePlayerWins()
    {
        Run("click Play");
        foreach (var country in new[] { "Poland", "Italy", "Spain", "France" }) PlayerFridge.ShowMagnetBought(country);
        WalkTo("Slovakia");
        // The four bought magnets are not enough. Slovakia's own magnet must be bought too.
        Assert.False(Shown("Win board"));
        // Coming home makes the bought magnets fully opaque.
        Assert.Equal(1f, Magnet("Poland").color.a);
        Assert.True(Get<Animator>("Player fridge").GetBool("isOut"));
        Run("click Buy magnet button");
        WalkTo("Hungary");
        // The win is only checked when the pawn arrives, so it leaves and comes back.
        WalkTo("Slovakia");
        Assert.True(Shown("Win board"));
        Assert.False(Shown("End turn") || Shown("Inventory"));
    }

    [Fact]
    public void AnEventCardTakesTheCostAddsARewardAndContinueEndsTheTurn()
    {
        Run("click Play");
        // false draws an event card; the minigame tests pass true.
        var events = DrawCard("Italy", false);
        var card = (EventCard)events.currentEvent;
        Assert.Equal(card.name, Text("Card name"));
        Assert.Equal("Italy", Text("Card place"));
        Assert.Contains("(" + card.options[0].cost + " coins)", Text("Option 1"));
        Assert.Equal(card.options.Length, new[] { "Option 1", "Option 2", "Option 3" }.Count(Shown));
        // Choose stays off until an option is picked.
        Assert.False(Get<Button>("Choose").enabled);
        Run("click Option 1", "click Choose", "wait 1.1");
        // For example, a cost of 5 and a reward of 20 give 50 - 5 + 20 = 65.
        Assert.Equal(50 - card.options[0].cost + card.resolution.reward, CoinsController.instance.coins);
        Assert.Equal(card.resolution.description, Text("Card result"));
        Run("click Continue", "wait 1.1");
        Assert.False(Shown("Postcard"));
        Assert.True(Shown("End turn") && Shown("Inventory"));
    }

    [Fact]
    public void ChooseStaysDisabledForAnOptionDearerThanTheCoins()
    {
        Run("click Play");
        CoinsController.instance.coins = 1;
        var events = DrawCard("Italy", false);
        var options = ((EventCard)events.currentEvent).options;
        for (int i = 0; i < options.Length; i++)
        {
            Run("click Option " + (i + 1));
            // An option that costs exactly the coins held can still be chosen.
            Assert.Equal(options[i].cost <= 1, Get<Button>("Choose").enabled);
        }
    }

    [Fact]
    public void CoinsAtExactlyZeroLose()
    {
        Run("click Play");
        // Poland's magnet costs 10, so buying it leaves exactly 0 coins.
        CoinsController.instance.coins = 10;
        WalkTo("Poland");
        Run("click Buy magnet button");
        Assert.True(Shown("Lose board"));
        Assert.False(Shown("End turn"));
    }

    [Fact]
    public void TheScrollWheelZoomsADragPansAndTheViewStaysOnTheMap()
    {
        Run("click Play", "scroll 0.5", "wait 2");
        var cam = Camera.main;
        // The last argument compares to 2 decimal places.
        Assert.Equal(3f, cam.orthographicSize, 2);
        // The camera moves opposite to the drag: dragging by (-3, -2) moves it by (+3, +2).
        Run("drag 0 0 -3 -2");
        Assert.True((new Vector3(3, 2, -10) - cam.transform.position).magnitude < 0.01f);
        Run("drag 3 2 -30 -30");
        // The view is clamped to the map. With size 3 the half-width is 3 * aspect, so the view's
        // right edge stays at x = 20 and its top at 9 + 3 = 12.
        Assert.True((new Vector3(20 - 3 * cam.aspect, 9, -10) - cam.transform.position).magnitude < 0.01f);
    }

    [Fact]
    public void PigeonsComeBackAtTheEdgeTheyEnteredFrom()
    {
        Run("click Play");
        var left = Get<Transform>("Pigeon left");
        var right = Get<Transform>("Pigeon right");
        Run("wait 5.5");
        Assert.True(left.position.x > 5 && right.position.x < -5);
        // Each pigeon has gone past the far side and is back on its own row.
        Assert.Equal(new[] { 3.5f, -3.5f }, new[] { left.position.y, right.position.y });
    }

    [Fact]
    public void TheInventoryButtonShowsWithEndTurnAndOpensTheBackpack()
    {
        Run("click Play");
        Assert.False(Shown("Inventory"));
        // The Inventory button only shows together with End turn.
        One<TurnController>().ShowEndTurnUIElements();
        Run("click Inventory");
        Assert.True(Shown("Backpack"));
        Run("click End turn");
        Assert.False(Shown("Inventory"));
    }

    [Fact]
    public void ANewCoinsLabelStaysItsFullTime()
    {
        Run("click Play");
        CoinsController.instance.AddCoins(5);
        Run("wait 3");
        // The label lasts at most 5.1 s, so the first timer alone would end before the check at 6
        // s. Still showing means the new amount restarted it.
        CoinsController.instance.AddCoins(5);
        Run("wait 3");
        Assert.True(Get<Text>("Coins gained").enabled);
        Run("wait 2.1");
        Assert.False(Get<Text>("Coins gained").enabled);
    }

    [Fact]
    public void TheCardSwapsItsSidesAtHalfTheTurn()
    {
        Run("click Play");
        DrawCard("Italy", false);
        Run("click Option 1", "click Choose", "wait 0.3");
        // The card turns over between 0.3 s and 0.6 s after Choose.
        Assert.True(Shown("Card front") && !Shown("Card back"));
        Run("wait 0.3");
        Assert.True(!Shown("Card front") && Shown("Card back"));
    }

    [Fact]
    public void EverySoundOfTheBoardPlaysInATurn()
    {
        Run("click Play", "click Watch", "wait 5");
        // The active arrow marks a tile the roll unlocked.
        var tile = System.Array.Find(Object.FindObjectsOfType<MoveToCountryTileHandler>(), t => t.transform.Find("HereHereArrow").gameObject.activeSelf);
        Run("click " + tile.name);
        WaitUntil(() => Shown("Arrival"));
        Run("click Event button");
        One<TurnController>().ShowEndTurnUIElements();
        // Ending the turn lets the opponent walk, which plays the girl's step.
        Run("click End turn", "wait 6");
        foreach (var sound in new[] { "Click", "Watch spin", "Boy step", "Girl step", "UI slide" })
            Assert.True(Get<AudioSource>(sound).playCount > 0, sound);
    }
}
