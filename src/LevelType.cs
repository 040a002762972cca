/// <summary>
/// Level types: Normal 0 as the default, Locker 1 and BonusLevel 2.
/// </summary>
public enum LevelType
{
    Normal = 0,
    Locker = 1,
    BonusLevel = 2,
}
