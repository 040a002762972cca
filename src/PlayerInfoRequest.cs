/*
 * Describes a field-less request for the player's account info: its JSON carries only the "_t"
 * type tag, and GetPlayerInfoRequest hands a new instance to Server.WrapRequest. DeserializeJson
 * returns null only for a null source.
 */
using Boomlagoon.JSON;

public class PlayerInfoRequest : AbstractRequest
{
	public PlayerInfoRequest ()
	{
	}

	public static PlayerInfoRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static PlayerInfoRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new PlayerInfoRequest ();
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "PlayerInfoRequest");
		return jsonObject;
	}

	public override string url {
		get {
			return "account/playerInfo";
		}
	}
	public static AbstractRequest GetPlayerInfoRequest()
	{
		return Server.WrapRequest (new PlayerInfoRequest ());
	}
}
