/*
 * Records a reward granted from a video ad. Report turns the place and reward type enums into
 * their names, builds the stat, adds it to StatisticCollector and flushes. SerializeJson writes a
 * "_t" type tag, then only the fields that are non-null or non-zero, including those inherited
 * from GameStat.
 */
using Boomlagoon.JSON;

public class VideoAdRewardStat : GameStat {
    public string place;
    public string rewardType;
    public int    rewardAmount;
    public string rewardName;

    public override string Serialize() {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson() {
        var json = new JsonObject();
        json.Add("_t", nameof(VideoAdRewardStat));
        if (place != null) json.Add("place", place);
        if (rewardType != null) json.Add("rewardType", rewardType);
        // A rewardAmount of 0 is dropped, but an empty rewardName is still written because only
        // null is checked.
        if (rewardAmount != 0) json.Add("rewardAmount", rewardAmount);
        if (rewardName != null) json.Add("rewardName", rewardName);

        if (id != null) json.Add("id", id);
        if (evnt != null) json.Add("evnt", evnt);
        if (levelName != null) json.Add("levelName", levelName);
        if (time != 0f) json.Add("time", time);
        if (eventDate != null) json.Add("eventDate", eventDate);
        if (sceneTime != 0f) json.Add("sceneTime", sceneTime);
        if (sceneName != null) json.Add("sceneName", sceneName);
        if (platform != null) json.Add("platform", platform);

        if (rubies != 0) json.Add("rubies", rubies);
        if (levelsVersion != 0) json.Add("levelsVersion", levelsVersion);
        return json;
    }

    /// <summary>
    /// The enums are stored through ToString, so the JSON holds each member's name rather than its
    /// number, and renaming a member changes the reported text.
    /// </summary>
    public static void Report(VideoAdsPlace place, RewardType rewardType, int rewardAmount, string rewardName) {
        var stat = new VideoAdRewardStat {
            place = place.ToString(),
            rewardType = rewardType.ToString(),
            rewardName = rewardName,
            rewardAmount = rewardAmount,
        };

        StatisticCollector.Add(stat);
        StatisticCollector.Flush();
    }
}
