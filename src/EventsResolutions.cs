using Minigames.Packing.Scripts;

/// <summary>
/// Events between the board and the scenes loaded over it. They are static and outlive scenes, so
/// subscribers remove themselves in OnDestroy.
/// </summary>
public static class EventsResolutions
{
    /// <summary>
    /// Carries whether the minigame was won.
    /// </summary>
    public static readonly GameEvent<bool> onMinigameResolution = new GameEvent<bool>();
    /// <summary>
    /// Carries the name of the scene being left for the board.
    /// </summary>
    public static readonly GameEvent<string> onEnteringMainBoard = new GameEvent<string>();
    public static readonly GameEvent onLeavingMainBoard = new GameEvent();
}
