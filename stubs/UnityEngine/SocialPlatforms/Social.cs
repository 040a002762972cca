// Stands in for Unity's social API (Social, its local user): sign-in of the device's account, scores and achievement progress kept per id, the native boards only logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        // The account the device signs in with; none means sign-in fails
        public static string deviceAccount = Environment.UserName;

        public static LocalUser localUser { get; private set; } = new LocalUser();

        // leaderboard id -> best score reported
        public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        // achievement id -> progress reported (100 is unlocked)
        public static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool success = localUser.authenticated;
            if (success)
            {
                long best;
                if (!scores.TryGetValue(board, out best) || score > best)
                {
                    scores[board] = score;
                }
            }
            if (callback != null) callback(success);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool success = localUser.authenticated;
            if (success)
            {
                double reached;
                if (!achievements.TryGetValue(achievementID, out reached) || progress > reached)
                {
                    achievements[achievementID] = progress;
                }
            }
            if (callback != null) callback(success);
        }

        // A new start of the app (stand-in only, called by PlayerLoop.Reset): nobody is signed in; the scores and achievements stay with the service
        internal static void Restart()
        {
            localUser = new LocalUser();
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards shown: " + string.Join(", ", scores));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements shown: " + string.Join(", ", achievements));
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }
        public string id { get; private set; }
        public string userName { get; private set; }

        public LocalUser()
        {
            id = "0";
        }

        public void Authenticate(Action<bool> callback)
        {
            if (!string.IsNullOrEmpty(Social.deviceAccount))
            {
                authenticated = true;
                id = Social.deviceAccount;
                userName = Social.deviceAccount;
            }
            if (callback != null) callback(authenticated);
        }
    }
}
