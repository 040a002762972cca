// Stands in for Unity's Game Center platform (GameCenterPlatform): its board calls logged, achievement resets clearing what Social keeps.
using System;

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static bool showAchievementBanner;

        public static void ShowDefaultAchievementCompletionBanner(bool value)
        {
            showAchievementBanner = value;
        }

        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            long score;
            Debug.Log("Leaderboard " + leaderboardID + " (" + timeScope + ") shown: " + (Social.scores.TryGetValue(leaderboardID, out score) ? score.ToString() : "no score"));
        }

        public static void ResetAllAchievements(Action<bool> callback)
        {
            Social.achievements.Clear();
            if (callback != null) callback(true);
        }
    }
}
