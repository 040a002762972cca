/*
 * Implements the platform hooks on Game Center through Unity's Social API. Sign-in results go to
 * the service's ProcessAuthentication, and ids are built by prefixing strings.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class LeaderboardAchievementGameCenter : LeaderboardAchievementAbstract
{
	
	public override void Init(){
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}

	public override void Authenticate(){
		Social.localUser.Authenticate(LeaderboardAchievementService.ProcessAuthentication);
	}
    public override void ShowLeaderboard(string leaderboardName)
    {
        GameCenterPlatform.ShowLeaderboardUI(leaderboardName, TimeScope.AllTime);
    }

	public override string GetLeaderboardId(Campaign campaign, int levelIndex){
		// The id is "LEAD_" followed by the level number that CampaignLevelIndex returns for this
		// campaign and index.
		return "LEAD_" + CampaignLevelIndex.GetLevelNumber(campaign, levelIndex, false, true);
	}

	public override string GetAchievementId(string campaign, int index){
		// For example, campaign "forest" with index 3 gives "ACH_FOREST3". ToUpper uses the
		// current culture.
		return "ACH_" + campaign.ToUpper() + index;
	}

	public override void ShowUI(){
		Social.ShowAchievementsUI();
	}

}
