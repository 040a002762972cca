/// <summary>
/// Level marker sprites: map states 0 to 8, bonus level states 9 to 11 and Hidden 12; LevelMapDone
/// is the zero default.
/// </summary>
public enum LevelSprite
{
    LevelMapDone = 0,
    LevelMapCurrent = 1,
    LevelMapLocked = 2,
    LevelMapRequirementsLocked = 3,
    LevelMapRequirementsLockedMet = 4,
    LevelMapRequirementsCurrentLocked = 5,
    LevelMapRequirementsCurrentMet = 6,
    LevelMapRequirementsCurrentUnlocked = 7,
    LevelMapRequirementsDone = 8,
    BonusLevelDone = 9,
    BonusLevelCurrent = 10,
    BonusLevelLocked = 11,
    Hidden = 12
}
