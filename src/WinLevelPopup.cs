using System;
using System.Collections.Generic;
using UnityEngine;

// The level is won: its number, the score and the stars of this game; closing it goes on to the world map.
public class WinLevelPopup : IngamePopup
{
	public UILabel levelLabel;
	public UILabel scoreLabel;
	public List<GameObject> stars = new List<GameObject>();
	public UIButton nextButton;

	public static void ShowPopup(Action onClose)
	{
		CreatePopup<WinLevelPopup>(onClose ?? LoadWorldMap);
	}

	protected override void ManualStart()
	{
		if (nextButton != null)
		{
			EventDelegate.Set(nextButton.onClick, Close);
		}
		int score = The.gameLogic.score;
		if (levelLabel != null)
		{
			levelLabel.text = The.level.levelParameters.indexTotal.ToString();
		}
		if (scoreLabel != null)
		{
			ScorePanel.SetScore(scoreLabel, score, "{0}");
		}
		int starCount = Mathf.Max(1, ProgressLogic.GetStars(The.level, score));
		for (int i = 0; i < stars.Count; i++)
		{
			NGUITools.SetActive(stars[i], i < starCount);
		}
		// the win is published by itself: the level's best score to its leaderboard, and the level's achievement
		The.paymentService.CallStreamPublish(new ShareObject { type = ShareActionTypes.Win }, true);
		LeaderboardAchievementService.UnlockAchievement(The.level.levelParameters.campaign.ToString(), The.level.levelParameters.index);
	}
}
