/*
 * Carries the install referrer's campaign values (source, medium, term, content, campaign) as a
 * GameStat event. The caller creates the event, fills the values through the fields or the
 * matching properties, and passes it to InstallRefererEventStat. That method forwards the event to
 * StatisticCollector only while statistics are enabled. SerializeJson writes a JSON object tagged
 * "_t": "InstallRefererEvent".
 */
using Boomlagoon.JSON;

public class InstallRefererEvent : GameStat
{
    public string utm_source;
    public string utm_medium;
    public string utm_term;
    public string utm_content;
    public string utm_campaign;

    /// <summary>
    /// The base constructor receives the same name that is used for the "_t" tag.
    /// </summary>
    public InstallRefererEvent() : base("InstallRefererEvent")
    {
    }

    /// <summary>
    /// Each property reads and writes the field of the same meaning, so setting UtmSource or
    /// utm_source changes one and the same value.
    /// </summary>
    public string UtmSource
    {
        get { return this.utm_source; }
        set { this.utm_source = value; }
    }

    public string UtmMedium
    {
        get { return this.utm_medium; }
        set { this.utm_medium = value; }
    }

    public string UtmTerm
    {
        get { return this.utm_term; }
        set { this.utm_term = value; }
    }

    public string UtmContent
    {
        get { return this.utm_content; }
        set { this.utm_content = value; }
    }

    public string UtmCampaign
    {
        get { return this.utm_campaign; }
        set { this.utm_campaign = value; }
    }

    public static void InstallRefererEventStat(InstallRefererEvent installEvent)
    {
        // The gate is the general statisticEnabled flag, not an AnalyticsKind check; when it is
        // enabled, Apply runs straight after Add for this one event.
        if (The.setup.statisticEnabled)
        {
            StatisticCollector.Add(installEvent);
            StatisticCollector.Apply();
        }
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public override JsonObject SerializeJson()
    {
        JsonObject json = new JsonObject();

        json.Add("_t", "InstallRefererEvent");

        if (utm_source != null)
        {
            json.Add("utm_source", utm_source);
        }

        if (utm_medium != null)
        {
            json.Add("utm_medium", utm_medium);
        }

        if (utm_term != null)
        {
            json.Add("utm_term", utm_term);
        }

        if (utm_content != null)
        {
            json.Add("utm_content", utm_content);
        }

        if (utm_campaign != null)
        {
            json.Add("utm_campaign", utm_campaign);
        }

        // Inherited GameStat fields are skipped when null or zero, as in the other event types.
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

        // These properties return the same values already written under the utm_ keys, so each
        // non-null value appears twice: utm_source = "x" gives both "utm_source": "x" and
        // "UtmSource": "x".
        if (UtmSource != null)
        {
            json.Add("UtmSource", UtmSource);
        }

        if (UtmMedium != null)
        {
            json.Add("UtmMedium", UtmMedium);
        }

        if (UtmTerm != null)
        {
            json.Add("UtmTerm", UtmTerm);
        }

        if (UtmContent != null)
        {
            json.Add("UtmContent", UtmContent);
        }

        if (UtmCampaign != null)
        {
            json.Add("UtmCampaign", UtmCampaign);
        }
        
        return json;
    }
}
