using UnityEngine;
using Xunit;

public class OpponentTests : GameTest
{
    static MoveToWaypoint Enemy => One<EnemyMoveController>().GetComponent<MoveToWaypoint>();
    static FridgeMagnetsManager EnemyFridge => Get<FridgeMagnetsManager>("Enemy fridge");

    /// <summary>Seeds the next rolls so that the opponent's roll is known and a 50/50 pick goes left.</summary>
    static int SeedRoll()
    {
        for (int seed = 0; ; seed++)
        {
            Random.InitState(seed);
            int roll = Random.Range(1, 6);
            if (Random.Range(0, 100) < 50) continue;
            Random.InitState(seed);
            return roll;
        }
    }

    static void EndTurn()
    {
        One<TurnController>().ShowEndTurnUIElements();
        Run("click End turn");
    }

    [Fact]
    public void EndTurnPlaysTheOpponentAndClosingItsReportBringsTheWatchBack()
    {
        Run("click Play");
        EndTurn();
        WaitUntil(() => Shown("Enemy report"));
        Run("wait 0.1");
        Assert.NotEqual(0, Enemy._currentCountryIndex);
        Assert.True(Get<Animator>("Watch").GetBool("isHidden"));
        Run("click Close report", "wait 0.1");
        Assert.False(Shown("Enemy report"));
        Assert.False(Get<Animator>("Watch").GetBool("isHidden"));
    }

    [Fact]
    public void TheOpponentHomeWithAllMagnetsIsThePlayersLoss()
    {
        Run("click Play");
        foreach (var country in new[] { "Poland", "Italy", "Spain", "France", "Austria" }) EnemyFridge.ShowMagnetBought(country);
        Enemy._currentCountryIndex = SeedRoll();
        EndTurn();
        WaitUntil(() => Shown("Lose board"));
        Assert.Equal(5, EnemyFridge.acquiredMagents.Count);
    }

    [Fact]
    public void TheOpponentTakesTheLeftTileUnlessItsMagnetIsHeldThenTheRight()
    {
        Run("click Play");
        int roll = SeedRoll();
        string left = Object.FindObjectsOfType<MoveToCountryTileHandler>()[15 - roll].name;
        string right = Object.FindObjectsOfType<MoveToCountryTileHandler>()[roll].name;
        EnemyFridge.acquiredMagents[left] = true;
        EnemyFridge.boughtMagnets.Add(left);
        EnemyFridge.acquiredMagents[right] = true;
        EndTurn();
        Run("wait 2.5");
        Assert.Equal(roll, Enemy._currentCountryIndex);
    }
}
