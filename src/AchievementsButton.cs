/*
 * Shows the button only when leaderboards are enabled and Google login is unavailable; a click
 * opens the leaderboard UI and, if a current level is set, that level's board. A static instance
 * lets SyncInstance re-run the visibility check from elsewhere, and OnDestroy clears it only while
 * it still points to this object.
 */
using UnityEngine;

public class AchievementsButton : SimpleButton
{
	private static AchievementsButton instance;

	internal void DefaultFill()
	{
	}

	private void Awake()
	{
		DefaultFill();
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	private void Start()
	{
		Sync();
	}

	private void OnClick()
	{
		OpenLeaderboards();
	}

	private void OpenLeaderboards()
	{
        LeaderboardAchievementService.ShowUI();
		LevelConfigAbstract levelConfigAbstract = The.levelAbstract;
		Debug.Log("Opening leaderboards for:" + levelConfigAbstract);
		if (levelConfigAbstract != null)
		{
            Integration.ShowLeaderboard(levelConfigAbstract.levelParameters.campaign, levelConfigAbstract.levelParameters.index);
		}
	}

	private void SyncVisibility()
	{
        if (Integration.EnabledLeaderboards() && !Auth.CanLoginWithGoogle())
		{
			NGUITools.SetActiveSelf(gameObject, true);
		}
		else
		{
			NGUITools.SetActiveSelf(gameObject, false);
		}
	}

	protected override void Sync()
	{
		SyncVisibility();
	}

	public static void SyncInstance()
	{
		if (instance != null)
		{
			instance.Sync();
		}
	}
}
