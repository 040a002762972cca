/*
 * A button that works out the level's state from the saved progress and the level's requirements.
 * Sync turns that state into a sprite, a number label and the visible stars. It runs on Start and
 * again whenever the campaign and level are changed. A click asks for the same state again and
 * chooses from it to start the level, show its requirements or show a locked message. Clicks do
 * nothing while any popup is open.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level on the world map: shows it done (with its stars), current or locked as the progress says, and on a click starts it
/// or shows what it still asks for.
/// </summary>
public class LevelButtonNew : MonoBehaviour
{
	public Campaign campaign;
	public int levelIndex;
	public int subLevelIndex;
	public LevelRequirements requirements;

	public UISprite levelSprite;
	public UILabel levelLabel;
	public List<GameObject> stars;

	private void Start()
	{
		Sync();
	}

	public void SetCampaignAndLevelIndex(Campaign newCampaign, int newLevelIndex, int newSubLevelIndex)
	{
		campaign = newCampaign;
		levelIndex = newLevelIndex;
		subLevelIndex = newSubLevelIndex;
		// Redraws at once, so a button reassigned after Start shows the new level.
		Sync();
	}

	private void Sync()
	{
		UnlockState state = GetUnlockState();
		if (levelSprite != null)
		{
			levelSprite.spriteName = GetLevelSprite(state).ToString();
		}
		if (levelLabel != null)
		{
			levelLabel.text = CampaignLevelIndex.GetLevelNumber(campaign, levelIndex, false, true).ToString();
		}
		// Stars are read only for a completed level, so every other state hides all of them.
		LevelConfigAbstract level = state == UnlockState.Completed ? GetLevelConfig() : null;
		int starCount = level != null ? ProgressLogic.GetStars(level) : 0;
		// Star objects at indexes below the count are shown and the rest hidden: with 2 stars and
		// 3 objects, the first two show. Any star objects beyond three are hidden unless the
		// progress gives more.
		for (int i = 0; stars != null && i < stars.Count; i++)
		{
			NGUITools.SetActiveSelf(stars[i], i < starCount);
		}
	}

	/// <summary>
	/// Completion is checked first, so a completed level reports Completed whether or not it has
	/// requirements. Only levels not yet completed are checked for being reached and for their
	/// requirements.
	/// </summary>
	private UnlockState GetUnlockState()
	{
		LevelProgress progress = ProgressLogic.GetLevelProgress(campaign, levelIndex);
		if (progress != null && progress.TimesCompleted > 0)
		{
			return UnlockState.Completed;
		}
		// A level counts as reached when its map number is no higher than the total index of the
		// highest unlocked level. With level 20 unlocked, levels 1 to 20 are reached.
		bool reached = CampaignLevelIndex.GetLevelNumber(campaign, levelIndex, false, true) <= ProgressLogic.GetMaxUnlockedLevelAndCampaign().GetTotalIndex();
		if (!HasRequirements())
		{
			return reached ? UnlockState.Unlocked : UnlockState.Locked;
		}
		if (!reached)
		{
			return UnlockState.LockedAutomaticNotMet;
		}
		LevelConfigAbstract level = GetLevelConfig();
		// A reached level whose requirements fit becomes LockedAllMet, which can be started. If
		// they don't fit, or the config is missing, it stays LockedAutomaticMet.
		return level != null && requirements.Fits(level) ? UnlockState.LockedAllMet : UnlockState.LockedAutomaticMet;
	}

	private LevelButtonAction GetAction()
	{
		// States map to actions: Completed, Unlocked and LockedAllMet start the level;
		// LockedAutomaticMet shows the requirements; both unreached states show the unlock
		// message.
		switch (GetUnlockState())
		{
			case UnlockState.Completed:
			case UnlockState.Unlocked:
			case UnlockState.LockedAllMet:
				return LevelButtonAction.StartLevel;
			case UnlockState.LockedAutomaticMet:
				return LevelButtonAction.ShowLevelRequirements;
			case UnlockState.LockedAutomaticNotMet:
			case UnlockState.Locked:
				return LevelButtonAction.ShowLevelUnlock;
		}
		return LevelButtonAction.NoAction;
	}

	private void OnClick()
	{
		// While a popup is open the click is ignored, so levels can't start behind it.
		if (IngamePopupGeneral.PopupsShown())
		{
			return;
		}
		LevelButtonAction action = GetAction();
		Debug.Log("Level button " + campaign + " " + levelIndex + ": " + action);
		switch (action)
		{
			case LevelButtonAction.StartLevel:
				// The pass-gate stat is sent only when starting a level whose requirements were
				// just met.
				if (GetUnlockState() == UnlockState.LockedAllMet)
				{
					PassGateStat.ReportPassGateStat(campaign + "_" + levelIndex, Wealth.Get(WealthType.RUBIES), 0, Wealth.Get(WealthType.RUBIES));
				}
				WorldMapLogic.StartLevel(GetLevelConfig());
				break;
			case LevelButtonAction.ShowLevelRequirements:
				WorldMapLogic.GetInstance().ShowLevelRequirements(GetLevelConfig());
				break;
			case LevelButtonAction.ShowLevelUnlock:
				// The message names the previous level's number, so clicking locked level 15
				// mentions 14.
				SmallItemPopup.ShowPopup(Icons.Key, Localization.Format("LevelLocked", CampaignLevelIndex.GetLevelNumber(campaign, levelIndex, false, true) - 1), null);
				break;
		}
	}

	private bool HasRequirements()
	{
		// A requirements object with type None counts the same as having none.
		return requirements != null && requirements.type != LevelRequirementType.None;
	}

	private LevelSprite GetLevelSprite(UnlockState state)
	{
		switch (state)
		{
			case UnlockState.Completed:
				return HasRequirements() ? LevelSprite.LevelMapRequirementsDone : LevelSprite.LevelMapDone;
			case UnlockState.Unlocked:
				return LevelSprite.LevelMapCurrent;
			case UnlockState.LockedAllMet:
				return LevelSprite.LevelMapRequirementsCurrentMet;
			case UnlockState.LockedAutomaticMet:
				return LevelSprite.LevelMapRequirementsCurrentLocked;
			case UnlockState.LockedAutomaticNotMet:
				return LevelSprite.LevelMapRequirementsLocked;
		}
		// Locked and any state not listed fall through to the plain locked sprite.
		return LevelSprite.LevelMapLocked;
	}

	private LevelConfigAbstract GetLevelConfig()
	{
		return The.campaigns.GetLevel(campaign, levelIndex);
	}
}
