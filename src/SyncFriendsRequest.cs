/*
 * Sends a list of SyncFriend records to the syncFriends endpoint. Each record serializes itself
 * through SyncFriend.SerializeJson into a "friends" array beside the "_t" tag, and DeserializeJson
 * rebuilds the list by handing each array element's object to SyncFriend.DeserializeJson.
 * CreateSyncFriendsRequest builds an instance and passes it to Server.WrapRequest.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

public class SyncFriendsRequest : AbstractRequest
{
	public List<SyncFriend> friends;

	public SyncFriendsRequest ()
	{
	}

	public SyncFriendsRequest (List<SyncFriend> friends)
	{
		this.friends = friends;
	}

	public static SyncFriendsRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static SyncFriendsRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new SyncFriendsRequest ();
		var arrfriends = source.GetArray ("friends");
		if (arrfriends != null) {
			instance.friends = new List<SyncFriend> ();
			foreach (var element in arrfriends) {
				var item = SyncFriend.DeserializeJson (element.Obj);
				instance.friends.Add (item);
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
		jsonObject.Add ("_t", "SyncFriendsRequest");
		if (friends != null) {
			var arrFriends = new JSONArray ();
			foreach (var element in friends) {
				if (element != null) {
					arrFriends.Add (element.SerializeJson());
				} else {
					arrFriends.Add(new JSONValue((JsonObject)null));
				}
			}
			jsonObject.Add ("friends", arrFriends);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/syncFriends";
		}
	}
	public static AbstractRequest CreateSyncFriendsRequest(List<SyncFriend> friends)
	{
		var request = new SyncFriendsRequest (friends);
		return Server.WrapRequest (request);
	}
}
