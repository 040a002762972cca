/// <summary>
/// Values are explicit from Dev = 0, so a default GameKind is Dev.
/// </summary>
public enum GameKind
{
    /// <summary>
    /// Dev folder
    /// </summary>
    Dev = 0,
    /// <summary>
    /// Game. Campaign, Resurrect, Skirmish
    /// </summary>
    Campaign = 1,
    /// <summary>
    /// Any level created manually.
    /// </summary>
    Editor = 2,
    /// <summary>
    /// Randomized level, generated from server.
    /// </summary>
    RandomServerLevel = 3
}
