/// <summary>
/// Monster ranks numbered 100 to 103, with None at 0.
/// </summary>
public enum MonsterKind
{

    None = 0,
    Apprentice = 100,
    Journeyman = 101,
    Artisan = 102,
    GrandMaster = 103,
}
