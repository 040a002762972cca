/// <summary>
/// Multiplayer kinds numbered 0 to 6, with None as the default.
/// </summary>
public enum MultiplayerKind
{

    None = 0,
    Skirmish = 1,
    Deathmatch = 2,
    Cooperative = 3,
    QuickPlay = 4,
    DuelHuman = 5,
    DuelNature = 6,
}
