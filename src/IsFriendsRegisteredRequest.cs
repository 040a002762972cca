/*
 * Describes a request that sends a list of friend uids to the integration endpoint named by url.
 * The list is written as a JSON array under "uids" beside the "_t" tag and read back element by
 * element as strings.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

public class IsFriendsRegisteredRequest : AbstractRequest
{
	public List<string> uids;

	public IsFriendsRegisteredRequest ()
	{
	}

	public IsFriendsRegisteredRequest (List<string> uids)
	{
		this.uids = uids;
	}

	public static IsFriendsRegisteredRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static IsFriendsRegisteredRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new IsFriendsRegisteredRequest ();
		var arruids = source.GetArray ("uids");
		// When GetArray gives null the list stays null, while an empty array gives an empty list,
		// so the two cases stay distinct.
		if (arruids != null) {
			instance.uids = new List<string> ();
			foreach (var element in arruids) {
				var item = element.Str;
				instance.uids.Add (item);
			}
		}
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "IsFriendsRegisteredRequest");
		if (uids != null) {
			var arrUids = new JSONArray ();
			// A null entry would throw here, because ToString is called on each element.
			foreach (var element in uids) {
				arrUids.Add (element.ToString ());
			}
			jsonObject.Add ("uids", arrUids);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/isFriendsRegistered";
		}
	}
}
