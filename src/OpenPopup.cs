/*
 * Records a popup being opened as an analytics event carrying only the popup's name.
 * CollectOpenPopup returns early unless the PopupOpenClose analytics kind is enabled, which is the
 * same kind ClosePopup checks. Otherwise it adds the event to StatisticCollector, and
 * SerializeJson produces a JSON object tagged "_t": "OpenPopup".
 */
using GameSpace;
using Boomlagoon.JSON;

public class OpenPopup : GameStat
{
    public string popupName;

    public static void CollectOpenPopup(string popupName)
    {
        if (The.setup.CheckAnalyticsKindEnabled(AnalyticsKind.PopupOpenClose) == false)
            return;

        // Only popupName is set here; the inherited GameStat fields keep the values they got at
        // construction.
        var openPopup = new OpenPopup() { popupName = popupName };

        StatisticCollector.Add(openPopup);
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add("_t", "OpenPopup");

        // A null popupName omits the key rather than writing null, and the inherited fields below
        // follow the same null-or-zero skip rule.
        if (popupName != null)
        {
            json.Add("popupName", popupName);
        }

        if (this.id != null)
        {
            json.Add("id", this.id);
        }

        if (this.evnt != null)
        {
            json.Add("evnt", this.evnt);
        }

        if (this.levelName != null)
        {
            json.Add("levelName", this.levelName);
        }

        if (this.time != 0)
        {
            json.Add("time", this.time);
        }

        if (this.eventDate != null)
        {
            json.Add("eventDate", this.eventDate);
        }

        if (this.sceneTime != 0)
        {
            json.Add("sceneTime", this.sceneTime);
        }

        if (this.sceneName != null)
        {
            json.Add("sceneName", this.sceneName);
        }

        if (this.platform != null)
        {
            json.Add("platform", this.platform);
        }

        if (this.rubies != 0)
        {
            json.Add("rubies", this.rubies);
        }

        if (this.levelsVersion != 0)
        {
            json.Add("levelsVersion", this.levelsVersion);
        }


        return json;
    }
}
