using UnityEngine;

/// <summary>
/// One requirement of a locked level (friends, time, vip) in the map's requirements panel: shown when the level asks for it,
/// with the button that opens the level once the level's requirements are met.
/// </summary>
public abstract class LevelRequirementsButton : MonoBehaviour
{
	public UIButton unlockButton;

	protected LevelConfigAbstract currentLevelConfig;
	protected LevelRequirements levelRequirements;

	public abstract void DisableButton();

	public virtual void Sync(LevelConfigAbstract newCurrentLevelConfig)
	{
		currentLevelConfig = newCurrentLevelConfig;
		levelRequirements = new LevelRequirements();
		foreach (LevelButtonNew button in CampaignsMap.GetLevelButtonList())
		{
			if (button.campaign == newCurrentLevelConfig.levelParameters.campaign && button.levelIndex == newCurrentLevelConfig.levelParameters.index && button.requirements != null)
			{
				levelRequirements = button.requirements;
			}
		}
		NGUITools.SetActive(gameObject, true);
		DisableUnlockButton();
	}

	protected void ReSync()
	{
		Sync(currentLevelConfig);
	}

	protected void ShowAndEnableUnlockButton()
	{
		NGUITools.SetActive(unlockButton.gameObject, true);
		UIUtils.SetEnabled(unlockButton, true);
		EventDelegate.Set(unlockButton.onClick, Unlock);
	}

	protected void DisableUnlockButton()
	{
		UIUtils.SetEnabled(unlockButton, false);
	}

	protected void HideButton()
	{
		NGUITools.SetActive(gameObject, false);
	}

	private void Unlock()
	{
		PassGateStat.ReportPassGateStat(currentLevelConfig.levelParameters.campaign + "_" + currentLevelConfig.levelParameters.index, Wealth.Get(WealthType.RUBIES), 0, Wealth.Get(WealthType.RUBIES));
		WorldMapLogic.StartLevel(currentLevelConfig);
	}
}
