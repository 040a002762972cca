/*
 * Static entry point for leaderboards and achievements. Init stores a callback, picks a platform
 * implementation from the config feature list, then runs its setup and starts sign-in. The sign-in
 * result arrives in ProcessAuthentication, which refreshes the login buttons and then passes the
 * result to the stored callback. Score and achievement reports first check the Social local user's
 * authentication, then ask the instance for an id, and log the outcome when the asynchronous
 * report returns. Calls that go through instance rely on Init having set it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;

public class LeaderboardAchievementService : MonoBehaviour {
	/// <summary>
	/// Init assigns this only when the feature list names the Google Play Games library; otherwise
	/// Init leaves it unchanged.
	/// </summary>
	public static LeaderboardAchievementAbstract instance;
    private static System.Action<bool> onAuthenticated;
	
    public static void Init(System.Action<bool> callback)
    {
        onAuthenticated = callback;
        Debug.Log("initialize leaderboard/achievement service");
		if(The.config.featureList.Contains("Android: Google Play Games Library")){
			instance = new LeaderboardAchievementGooglePlus();
		}
        if (instance != null)
        {
            instance.Init();
            instance.Authenticate();
        }
        else
        {
            Debug.LogError("Could not create LeaderboardAchievementService instance");
        }
    }

    public static bool IsAuthenticated()
    {
        return Social.localUser.authenticated;
    }

    public static string GetUserId()
    {
        return Social.localUser.id;
    }

    public static void ShowLeaderboard(string leaderboardName)
    {
        instance.ShowLeaderboard(leaderboardName);
    }

    public static void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        ShowLeaderboard(instance.GetLeaderboardId(campaign, levelIndex));
    }

    public static void PublishScore(Campaign campaign, int levelIndex, long score)
    {
        if(!IsAuthenticated())
		{
			Debug.Log ("Not authenticated to report scores");
			return;
		}
        
		
		string leaderboardId = instance.GetLeaderboardId(campaign, levelIndex);
        
        // A null or empty id means no score is sent; it is only logged.
        if(!string.IsNullOrEmpty(leaderboardId))
        {
            ReportScore(score, leaderboardId);
        }
		else
		{
			Debug.Log("No id found for leaderboard - " + leaderboardId);
		}
    }

    public static void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Game center authenticated for user: " + Social.localUser.id);

        }
        else
        {
            Debug.Log("Failed to authenticate with Game Center.");
        }
        // Button state is synced before the stored callback is given the result.
        LoginButtons.SyncAllLoginButtons();
        onAuthenticated(success);
    }

    public void ResetAchievementProgress()
    {
        GameCenterPlatform.ResetAllAchievements(resetResult =>
        {
            Debug.Log(resetResult ? "Achievements have been Reset" : "Achievement reset failure.");
        });
    }

    public static void UnlockAchievement(string campaign, int index)
    {
        if(!IsAuthenticated())
		{
			Debug.Log ("Not authenticated to unlock achievements");
			return;
		}

		// Social.ReportProgress treats 100.0 as full completion, so one call unlocks the
		// achievement.
		ReportAchievement(instance.GetAchievementId(campaign, index), 100.0);
    }

	private static void ReportAchievement(string achievementId, double progress){
        
		Debug.Log("Reporting progress " + progress + " on achievement " + achievementId);
        Social.ReportProgress(achievementId, progress, (bool success) =>
        {
            Debug.Log(success ? "Successfully reported achievement " + achievementId : "Failed to report achievement " + achievementId);
		});
	}

	private static void ReportScore(long score, string leaderboardID){
        
		Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        // The outcome arrives later in the callback; this method returns before the report
        // finishes.
        Social.ReportScore(score, leaderboardID, (bool success) =>
        {
            Debug.Log(success ? "Successfully reported score to leaderboard " + leaderboardID : "Failed to report score to leaderboard " + leaderboardID);
        });
	}

	public static void ShowUI()
    {
        instance.ShowUI();
    }
}
