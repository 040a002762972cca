/*
 * Describes a request for one friend's info, identified by a uid and a source string. Both fields
 * go into a JSON object under their own names next to a "_t" type tag and are read back by the
 * same names; GetGetFriendInfoRequest passes a filled instance to Server.WrapRequest.
 */
using Boomlagoon.JSON;

public class GetFriendInfoRequest : AbstractRequest
{
	public string uid;
	public string source;

	public GetFriendInfoRequest ()
	{
	}

	public GetFriendInfoRequest (string uid, string source)
	{
		this.uid = uid;
		this.source = source;
	}

	public static GetFriendInfoRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static GetFriendInfoRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new GetFriendInfoRequest ();
		instance.uid = source.GetString ("uid");
		instance.source = source.GetString ("source");
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	/// <summary>
	/// Null fields are left out rather than written as JSON null, while the "_t" key is always
	/// present.
	/// </summary>
	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "GetFriendInfoRequest");
		if (uid != null) {
			jsonObject.Add ("uid", uid);
		}
		if (source != null) {
			jsonObject.Add ("source", source);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/friendInfo";
		}
	}
	public static AbstractRequest GetGetFriendInfoRequest(string uid, string source)
	{
		return Server.WrapRequest (new GetFriendInfoRequest (uid, source));
	}
}
