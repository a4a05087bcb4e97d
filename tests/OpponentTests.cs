/*
 * Checks what the opponent does on its turn by fixing Unity's random sequence beforehand. SeedRoll
 * tries seeds from 0 upward until the die roll, and the two 0–99 draws after it, pass a predicate.
 * It then re-seeds so that the turn which follows starts from that same sequence. Report ends the
 * player's turn and returns the visible report lines joined by "|". It also closes the panel and
 * checks that the Watch animator's isHidden flag is set while the report is open and cleared once
 * it is closed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OpponentTests : GameTest
{
    static MoveToWaypoint Enemy => One<EnemyMoveController>().GetComponent<MoveToWaypoint>();
    static FridgeMagnetsManager EnemyFridge => Get<FridgeMagnetsManager>("Enemy fridge");

    /// <summary>Seeds the next draws so that the opponent's roll is known (or the given one) and
    /// its next two 50/50 draws are as wanted.</summary>
    static int SeedRoll(System.Func<int, int, bool> wanted, int rolled = 0)
    {
        // There is no upper bound: the loop only ends when a seed fits, for example a roll of 6
        // together with a first draw of at least 50.
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            int roll = Random.Range(1, 7);
            // Because && binds tighter than ||, a seed is skipped when a fixed roll is asked for
            // and differs, or when the draws fail the predicate.
            if (rolled != 0 && roll != rolled || !wanted(Random.Range(0, 100), Random.Range(0, 100))) continue;
            // Resetting to the same seed rewinds the generator, so the values just checked are
            // drawn again during the turn.
            Random.InitState(seed);
            return roll;
        }
    }

    static void EndTurn()
    {
        // The End turn button is shown directly, without the player finishing a move first.
        One<TurnController>().ShowEndTurnUIElements();
        Run("click End turn");
    }

    /// <summary>Plays the opponent's turn and returns its report once the report is closed again.</summary>
    static string Report(System.Func<int, int, bool> draws)
    {
        SeedRoll(draws);
        EndTurn();
        WaitUntil(() => Shown("Enemy report"));
        Run("wait 0.1");
        Assert.True(Get<Animator>("Watch").GetBool("isHidden"));
        // Only shown lines are joined, so a turn with one outcome returns a single line with no
        // separator.
        string report = string.Join("|", new[] { "Report magnet", "Report coins", "Report item" }.Where(Shown).Select(Text));
        Run("click Close report", "wait 0.1");
        Assert.False(Shown("Enemy report"));
        Assert.False(Get<Animator>("Watch").GetBool("isHidden"));
        return report;
    }

    [Fact]
    public void TheOpponentBuysAMagnetResolvesAnEventOrWinsAMinigameAndReportsIt()
    {
        Run("click Play");
        Scenes.Set(One<EnemyMoveController>(), ("_enemyMoney", 10));
        // With _enemyMoney at 10 and both draws accepted, exactly one magnet is expected to be
        // bought.
        string bought = Report((a, b) => true);
        Assert.Equal("Enemy acquired " + EnemyFridge.boughtMagnets.Single() + " magnet", bought);
        Assert.StartsWith("Enemy resolved event with ", Report((a, b) => a >= 50));
        // A first draw below 50 and a second of 50 or more lead to an item being won.
        Assert.Matches("^Enemy acquired (Umbrella|Sunglasses|Guidebook|Phrasebook) item$", Report((a, b) => a < 50 && b >= 50));
        Assert.NotEqual(0, Enemy._currentCountryIndex);
    }

    [Fact]
    public void TheOpponentHomeWithAllMagnetsIsThePlayersLoss()
    {
        Run("click Play");
        foreach (var country in new[] { "Poland", "Italy", "Spain", "France", "Austria" }) EnemyFridge.ShowMagnetBought(country);
        // All five magnets are shown as bought, and the index is set to the roll that this seed
        // will replay.
        Enemy._currentCountryIndex = SeedRoll((a, b) => true);
        EndTurn();
        WaitUntil(() => Shown("Lose board"));
        Assert.Equal(5, EnemyFridge.acquiredMagents.Count);
    }

    [Fact]
    public void TheOpponentTakesTheLeftTileUnlessItsMagnetIsHeldThenTheRight()
    {
        Run("click Play");
        int roll = SeedRoll((a, b) => a >= 50, 6);
        // With roll 6, left is element 9 and right is element 6 of the array that
        // FindObjectsOfType returns.
        string left = Object.FindObjectsOfType<MoveToCountryTileHandler>()[15 - roll].name;
        string right = Object.FindObjectsOfType<MoveToCountryTileHandler>()[roll].name;
        // Left is marked both acquired and bought, while right is only acquired; the opponent is
        // expected to end at index roll.
        EnemyFridge.acquiredMagents[left] = true;
        EnemyFridge.boughtMagnets.Add(left);
        EnemyFridge.acquiredMagents[right] = true;
        EndTurn();
        Run("wait 2.5");
        Assert.Equal(roll, Enemy._currentCountryIndex);
    }
}
