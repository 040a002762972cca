/*
 * Reports the uid of a referring player to the referral endpoint. ReportReferer builds the request
 * and passes it through Server.WrapRequest, and ReportRefererRequest hands that wrapped result
 * straight to Server.SendPostRequest, so it both builds and sends in one call. The uid is written
 * under "uid" next to the "_t" tag only when it is non-null.
 */
using Boomlagoon.JSON;

public class ReferralRequest : AbstractRequest
{
	public string uid;

	public ReferralRequest ()
	{
	}

	public ReferralRequest (string uid)
	{
		this.uid = uid;
	}

	public static ReferralRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static ReferralRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new ReferralRequest ();
		instance.uid = source.GetString ("uid");
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "ReferralRequest");
		if (uid != null) {
			jsonObject.Add ("uid", uid);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/referral";
		}
	}
	public static AbstractRequest ReportReferer(string uid)
	{
		var request = new ReferralRequest (uid);
		return Server.WrapRequest (request);
	}
	public static void ReportRefererRequest(string referer)
	{
		Server.SendPostRequest (ReportReferer (referer), null);
	}
}
