/*
 * Authentication and the leaderboard and achievement screens go through Unity's Social API. Ids
 * are built from fixed prefixes and level or campaign values.
 */
using UnityEngine;

// Leaderboards and achievements of Google Play Games, reached through Unity's social API
public class LeaderboardAchievementGooglePlus : LeaderboardAchievementAbstract
{
	public override void Authenticate()
	{
		Social.localUser.Authenticate(LeaderboardAchievementService.ProcessAuthentication);
	}

	public override void ShowLeaderboard(string leaderboardName)
	{
		Debug.Log("Showing leaderboard " + leaderboardName);
		// The name is only logged; the screen shown is the Social API's general leaderboard
		// screen.
		Social.ShowLeaderboardUI();
	}

	public override string GetLeaderboardId(Campaign campaign, int levelIndex)
	{
		// Uses the level's number in the whole map, so a level numbered 12 gives "LEAD_12".
		return "LEAD_" + CampaignLevelIndex.GetLevelNumber(campaign, levelIndex, false, true);
	}

	public override string GetAchievementId(string campaign, int index)
	{
		// The campaign "main" with index 3 gives "ACH_MAIN3".
		return "ACH_" + campaign.ToUpper() + index;
	}

	public override void ShowUI()
	{
		Social.ShowAchievementsUI();
	}
}
