using Minigames.Packing.Scripts;

/// <summary>
/// Events of the board's turns, for the player and the enemy. They are static and outlive scenes,
/// so subscribers remove themselves in OnDestroy.
/// </summary>
public static class EventsTurns
{
    public static readonly GameEvent onPlayerBuysMagnet = new GameEvent();
    public static readonly GameEvent onPlayerLose = new GameEvent();
    public static readonly GameEvent onPlayerVictory = new GameEvent();
    public static readonly GameEvent onEnemyWonMiniGame = new GameEvent();
    /// <summary>
    /// Carries the country whose magnet the enemy bought.
    /// </summary>
    public static readonly GameEvent<string> onEnemyBuyMagnet = new GameEvent<string>();
    /// <summary>
    /// Carries the item's name, or "" when the enemy lost its minigame.
    /// </summary>
    public static readonly GameEvent<string> onEnemyAquireItem = new GameEvent<string>();
    /// <summary>
    /// Carries the coins the enemy got from the event.
    /// </summary>
    public static readonly GameEvent<int> onEnemyResolvedEvent = new GameEvent<int>();
    public static readonly GameEvent<bool> onSettingInventoryButton = new GameEvent<bool>();
    /// <summary>
    /// Carries whether the watch is hidden.
    /// </summary>
    public static readonly GameEvent<bool> onWatchRoll = new GameEvent<bool>();
}
