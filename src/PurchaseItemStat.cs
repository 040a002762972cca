/*
 * Records an item purchase as a statistic: ReportPurchaseItem fills a PurchaseItemStat with the
 * item, level, amount and ruby figures, hands it to StatisticCollector and flushes straight away.
 * SerializeJson turns the stat and its inherited GameStat fields into a JsonObject tagged with the
 * type name, and Serialize returns that object's string form.
 */
using Boomlagoon.JSON;

public class PurchaseItemStat : GameStat {
    public string item;
    public int    level;
    public int    deltaAmount;
    public int    finalAmount;
    public int    startRubies;
    public int    deltaRubies;
    public int    finalRubies;

    public override string Serialize() {
        return SerializeJson().ToString();
    }

    /// <summary>
    /// Zero and null values are left out, so a field that is really zero, such as a deltaRubies of
    /// 0, reads the same as one never set. The "_t" key is always written so a reader can tell
    /// which stat type the JSON holds.
    /// </summary>
    public override JsonObject SerializeJson() {
        var json = new JsonObject();
        json.Add("_t", nameof(PurchaseItemStat));
        if (item != null) json.Add("item", item);
        if (level != 0) json.Add("level", level);
        if (deltaAmount != 0) json.Add("deltaAmount", deltaAmount);
        if (finalAmount != 0) json.Add("finalAmount", finalAmount);
        if (startRubies != 0) json.Add("startRubies", startRubies);
        if (deltaRubies != 0) json.Add("deltaRubies", deltaRubies);
        if (finalRubies != 0) json.Add("finalRubies", finalRubies);

        // The fields from here down are not declared in this class and are inherited from
        // GameStat.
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

    public static void ReportPurchaseItem(
        string item,
        int level,
        int deltaAmount,
        int finalAmount,
        int startRubies,
        int deltaRubies,
        int finalRubies
    ) {
        var stat = new PurchaseItemStat {
            item = item,
            level = level,
            deltaAmount = deltaAmount,
            finalAmount = finalAmount,
            startRubies = startRubies,
            deltaRubies = deltaRubies,
            finalRubies = finalRubies,
        };

        // Add comes before Flush, so the new stat is already in the collector when Flush runs.
        StatisticCollector.Add(stat);
        StatisticCollector.Flush();
    }
}
