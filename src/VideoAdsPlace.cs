/// <summary>
/// Video ad placements numbered 0 to 7, with None as the default.
/// </summary>
public enum VideoAdsPlace
{

    None = 0,
    BeforeLose = 1,
    WorldMapAndShop = 2,
    LoseLevelAuto = 3,
    WinLevelAuto = 4,
    ScheduledGift = 5,
    LoadingScreen = 6,
    DoubleReward = 7
}
