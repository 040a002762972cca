/*
 * Describes an integration request with no fields: its JSON holds only the "_t" type tag,
 * deserializing gives an empty instance unless the source is null, and url names the endpoint.
 */
using Boomlagoon.JSON;

public class IsFriendsOnlineRequest : AbstractRequest
{
	public IsFriendsOnlineRequest ()
	{
	}

	public static IsFriendsOnlineRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static IsFriendsOnlineRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new IsFriendsOnlineRequest ();
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "IsFriendsOnlineRequest");
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/isFriendsOnline";
		}
	}
}
