/// <summary>
/// Places that show difficulty stars: DifficultyPopup 0 and WinLevelPopup 1.
/// </summary>
public enum DifficultyStarWidgetPlace
{

    DifficultyPopup = 0,
    WinLevelPopup = 1,
}
