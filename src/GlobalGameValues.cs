/// <summary>
/// The game's settings, shared by the player and the enemy.
/// </summary>
public class GlobalGameValues
{
    public static readonly GlobalGameValues Instance = new GlobalGameValues();
    public int magnetCost = 10;
    /// <summary>
    /// Magnets on the fridge, Slovakia's included, that win the game at home.
    /// </summary>
    public int magnetNumber = 5;
}
