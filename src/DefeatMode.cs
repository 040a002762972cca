/// <summary>
/// Defeat modes, with None 0 as the default, then Resurrect, HeroDeath and Restart.
/// </summary>
public enum DefeatMode
{

    None = 0,
    Resurrect = 1,
    HeroDeath = 2,
    Restart = 3,
}
