/*
 * Declares the platform hooks the leaderboard service calls: setup, sign-in, leaderboard and
 * achievements screens, and id construction.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public abstract class LeaderboardAchievementAbstract
{
	public virtual void Init(){}
	public abstract void Authenticate();
	public abstract void ShowLeaderboard(string leaderboardName);
	public abstract string GetLeaderboardId(Campaign campaign, int index);
	public abstract string GetAchievementId(string campaign, int index);
    public abstract void ShowUI();

}
