/// <summary>
/// Share action types numbered 0 to 16 in one sequence; BonusDaily is 0, so an unset value reads as
/// BonusDaily.
/// </summary>
public enum ShareActionTypes
{

    BonusDaily = 0,
    BonusReferral = 1,
    BonusPerDay = 2,
    BonusOneTime = 3,
    BonusVip = 4,
    CollectArtifact = 5,
    UnlockMonster = 6,
    UnlockSpell = 7,
    UnlockBuilding = 8,
    UpgradeMonster = 9,
    UpgradeSpell = 10,
    UpgradeBuilding = 11,
    BuyItem = 12,
    BuyVip = 13,
    LevelUp = 14,
    Win = 15,
    BuyNoAds = 16
}
