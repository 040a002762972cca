/*
 * Builds the request that reports a campaign attribution string: an instance carries one string,
 * turns into a JSON object tagged with "_t", and is rebuilt from JSON by the static readers.
 * Callers normally go through ReportCampaignAttribution, which hands a new instance to
 * Server.WrapRequest, while url supplies the endpoint path.
 */
using Boomlagoon.JSON;
public class CampaignAttributionRequest : AbstractRequest
{
	public string campaignAttribution;

	public CampaignAttributionRequest ()
	{
	}

	public CampaignAttributionRequest (string campaignAttribution)
	{
		this.campaignAttribution = campaignAttribution;
	}

	public static CampaignAttributionRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	/// <summary>
	/// Returns null for a null source, so Deserialize also yields null when parsing gives null; the
	/// "_t" tag is never read back.
	/// </summary>
	public static CampaignAttributionRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new CampaignAttributionRequest ();
		instance.campaignAttribution = source.GetString ("campaignAttribution");
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "CampaignAttributionRequest");
		if (campaignAttribution != null) {
			jsonObject.Add ("campaignAttribution", campaignAttribution);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "account/campaignAttribution";
		}
	}

	public static AbstractRequest ReportCampaignAttribution (string campaignAttribution)
	{
		return Server.WrapRequest (new CampaignAttributionRequest (campaignAttribution));
	}
}
