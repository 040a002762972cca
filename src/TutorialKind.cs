/// <summary>
/// Tutorial kinds numbered 0 to 23 without gaps; blank lines group related entries, such as
/// LineCandyHorizontalCreate 3 and LineCandyHorizontalActivate 5, but the grouping leaves the
/// numbers unchanged.
/// </summary>
public enum TutorialKind
{

    None = 0,
    Match3Horizontal = 1,
    Match3Vertical = 2,

    LineCandyHorizontalCreate = 3,
    LineCandyVerticalCreate = 4,

    LineCandyHorizontalActivate = 5,
    LineCandyVerticalActivate = 6,

    MegaCandyCreate = 7,
    MegaCandyActivate = 8,

    FantikGCreate = 9,
    FantikTCreate = 10,

    FantikActivate = 11,
    JellyDestroy = 12,
    CremeDestroy = 13,
    ChocolateGenerator = 14,
    BoosterTutorial = 15,
    CardsTutorial = 16,
    WaterTutorial = 17,
    HarvestTutorial = 18,
    CakeTutorial = 19,
    MovingJellyTutorial = 20,
    ChocolateTutorial = 21,
    CageTutorial = 22,
    BombsTutorial = 23,
}
