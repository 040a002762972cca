/// <summary>
/// Level button actions, with NoAction as 0 and so the default value.
/// </summary>
public enum LevelButtonAction
{
	NoAction = 0,
	StartLevel = 1,
	ShowLevelRequirements = 2,
	ShowLevelUnlock = 3,
	CampaignUnlockScreen = 4,
	ShowBonusPopupStart = 5,
	ShowBonusPopupLocked = 6
}
