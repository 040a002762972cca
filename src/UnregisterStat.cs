/*
 * Records an unregister event with the highest level reached and the gold amount. The JSON is
 * built the same way as in the other GameStat types: a type tag first, then only the non-zero and
 * non-null fields.
 */
using Boomlagoon.JSON;

public class UnregisterStat : GameStat {
    public int    maxLevel;
    public int    goldAmount;

    public override string Serialize() {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson() {
        var json = new JsonObject();
        json.Add("_t", nameof(UnregisterStat));
        // A maxLevel or goldAmount of 0 is left out of the JSON rather than written as 0.
        if (maxLevel != 0) json.Add("maxLevel", maxLevel);
        if (goldAmount != 0) json.Add("goldAmount", goldAmount);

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
    /// Builds the stat and calls Add before Flush, so the stat is in the collector when Flush runs.
    /// </summary>
    public static void ReportUnregisterStat(int maxLevel, int goldAmount) {
        var stat = new UnregisterStat {
            maxLevel = maxLevel,
            goldAmount = goldAmount,
        };

        StatisticCollector.Add(stat);
        StatisticCollector.Flush();
    }
}
