// Stands in for Unity's social API TimeScope (the period a leaderboard shows).
namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope
    {
        Today = 0,
        Week = 1,
        AllTime = 2
    }
}
