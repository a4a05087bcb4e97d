/*
 * Drives three board-event minigames (shopping, packing and names) with scripted Run commands, and
 * checks how each is won or lost. PlayMinigame limits the event deck to the card for one scene,
 * draws that card on Italy and starts it. Each test then acts inside the minigame and reads the
 * outcome through Result. Slots, List and Items query the scene again on every read, so they
 * always show the state after the latest command.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MinigameTests : GameTest
{
    /// <summary>Draws the minigame card of that scene on the board and plays it.</summary>
    static void PlayMinigame(string scene)
    {
        Run("click Play");
        // Only cards loaded from EventCards/ whose sceneName matches stay in allMinigames, so the
        // card drawn next must open that scene.
        Scenes.Set(One<EventController>(), ("allMinigames", Resources.LoadAll<MinigameCard>("EventCards/").Where(c => c.sceneName == scene).ToArray()));
        DrawCard("Italy", true);
        Run("click Play", "wait 0.1");
    }

    static string Result()
    {
        // The result panel appears only once the minigame has ended, so this blocks until it is
        // shown instead of reading the text at once.
        WaitUntil(() => Shown("Card result"));
        return Text("Card result");
    }

    /// <summary>
    /// A slot's sprite is compared with the List sprites to find which shelf item matches which
    /// list entry.
    /// </summary>
    static SpriteRenderer[] Slots => Enumerable.Range(1, 10).Select(i => Get<SpriteRenderer>("Slot " + i)).ToArray();
    /// <summary>
    /// A ticked entry's sprite becomes Checkmark, so read List again after a click rather than
    /// keeping an earlier copy.
    /// </summary>
    static Sprite[] List => Enumerable.Range(1, 5).Select(i => Get<SpriteRenderer>("List " + i).sprite).ToArray();

    static void Pack(int count)
    {
        // Every drag starts at -5 0 and takes whatever item lies there next, so count must not
        // exceed the four drop spots.
        var spots = new[] { "1.5 1", "4.5 1", "1.5 -1.2", "4.5 -1.2" };
        for (int i = 0; i < count; i++) Run("drag -5 0 " + spots[i]);
    }

    static int Items => GameObject.FindGameObjectsWithTag("ObjectToPackIntoTheSuitcase").Length;

    [Fact]
    public void AMinigameRunsOverTheHiddenBoardAndAWinComesBackAsTextAndAnItem()
    {
        PlayMinigame("MinigameShoppingScene");
        Assert.False(Shown("Board"));
        // For each list entry, in list order, this clicks the one slot that shows the same sprite.
        foreach (var food in List) Run("click " + Slots.First(s => s.sprite == food).name);
        Assert.Contains("You have succeeded!", Result());
        Run("click Continue", "click Inventory");
        Assert.NotNull(Get<Image>("Backpack slot 1").sprite);
        // Passing true also finds inactive objects, so the assertion checks that the controller is
        // gone, not just hidden.
        Assert.Empty(Object.FindObjectsOfType<ShoppingController>(true));
    }

    [Fact]
    public void PackingEveryItemWinsAfterTheTutorialStartsTheTimer()
    {
        PlayMinigame("MinigamePackingScene");
        Assert.False(Shown("Previous"));
        // The first tutorial page hides Previous; after Next, Previous, Next and Next the last
        // page is reached and Next is hidden.
        Run("click Next", "click Previous", "click Next", "click Next");
        Assert.False(Shown("Next"));
        Run("wait 1");
        // While the tutorial is open the timer text stays empty, so the countdown starts only on
        // Close; one second later it reads 00:59.
        Assert.Equal("", Text("Timer"));
        Run("click Close", "wait 1");
        Assert.Equal("Timer: 00:59", Text("Timer"));
        // Items is read once, before any drag, so every packable object is moved.
        Pack(Items);
        Run("click Check");
        Assert.Equal("Go sign", Get<Image>("Leave").sprite.name);
        Assert.Equal(1, Get<AudioSource>("Correct").playCount);
        Run("click Leave");
        Assert.Contains("You have succeeded!", Result());
        Assert.Equal(0, Items);
    }

    [Fact]
    public void PackingFailsWithAnItemInTheFrameOrOutsideTheSuitcase()
    {
        PlayMinigame("MinigamePackingScene");
        Run("click Next", "click Next", "click Close");
        // One item is left at the start point, so the check fails and shows the Stop sign.
        Pack(Items - 1);
        Run("click Check");
        Assert.Equal("Stop sign", Get<Image>("Leave").sprite.name);
        Assert.Equal(1, Get<AudioSource>("Incorrect").playCount);
        // Moving that item to -1 -4 still fails (the second Incorrect play); moving it on to 3 2
        // passes.
        Run("drag -5 0 -1 -4", "click Check");
        Assert.Equal(2, Get<AudioSource>("Incorrect").playCount);
        Run("drag -1 -4 3 2", "click Check");
        Assert.Equal("Go sign", Get<Image>("Leave").sprite.name);
    }

    [Fact]
    public void ThePackingTimeoutLosesAndReturnsToTheBoard()
    {
        PlayMinigame("MinigamePackingScene");
        // 61 seconds is longer than the 60 seconds that show as 00:59 after one second.
        Run("click Next", "click Next", "click Close", "wait 61");
        Assert.True(Shown("Board"));
        Assert.Contains("You failed...", Result());
        Assert.Equal(0, Items);
    }

    /// <summary>Answers each ticket, the first `right` of them with the character it names.</summary>
    static void AnswerTickets(int right)
    {
        PlayMinigame("MinigameNamesScene");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("NameBubble").Length);
        // The name bubbles must disappear before answering; 10.1 seconds is long enough for all
        // four to go.
        Run("wait 10.1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("NameBubble"));
        for (int i = 0; i < 4; i++)
        {
            string ticket = GameObject.FindGameObjectWithTag("Ticket").name;
            // Each round reads the current ticket, then clicks either the character it names or
            // the first other character; the 0.1 second wait lets the next ticket appear.
            Run("click " + (i < right ? ticket : Object.FindObjectsOfType<NamesCharacterController>().First(c => c.name != ticket).name), "wait 0.1");
        }
    }

    [Fact]
    public void NamingMoreThanHalfTheCharactersWinsOneItem()
    {
        // Three of four right counts as more than half.
        AnswerTickets(3);
        Assert.Contains("You have succeeded!", Result());
        Run("click Continue", "click Inventory");
        Assert.NotNull(Get<Image>("Backpack slot 1").sprite);
        Assert.Null(Get<Image>("Backpack slot 2").sprite);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Character"));
    }

    [Fact]
    public void NamingExactlyHalfLoses()
    {
        AnswerTickets(2);
        Assert.Contains("You failed...", Result());
    }

    [Fact]
    public void TheShelvesHoldEachListItemOnceAndAClickTicksOneEntryOnly()
    {
        PlayMinigame("MinigameShoppingScene");
        Assert.Equal(5, List.Distinct().Count());
        Assert.All(List, food => Assert.Single(Slots, s => s.sprite == food));
        Assert.Equal(10, Slots.Select(s => s.sprite).Distinct().Count());
        var slot = Slots.First(s => s.sprite == List[2]).name;
        Run("click " + slot, "click " + slot);
        // Clicking the same slot twice ticks only entry 2, and only once.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 5).Where(i => List[i].name == "Checkmark"));
        // Waiting 60 seconds lets the shopping timer run out.
        Run("wait 60");
        Assert.Contains("You failed...", Result());
    }
}
