/*
 * Describes a gift sent to a list of friends: target uids, a source string, the gift type kept as
 * its enum name, and optional id and data strings. GetGiftRequest collects the uids from
 * FriendInfo objects, takes the source from the payment service's partner name and passes the
 * built request to Server.WrapRequest. SerializeJson writes the uids as a JSON array and each
 * non-null string under its own key.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

public class GiftRequest : AbstractRequest
{
	public List<string> uids;
	public string source;
	public string giftType;
	public string id;
	public string data;

	public GiftRequest ()
	{
	}

	public GiftRequest (List<string> uids, string source, GiftType giftType)
	{
		this.uids = uids;
		this.source = source;
		// Stored as the enum's name, so the JSON carries text and DeserializeJson reads it back as
		// a plain string rather than a GiftType.
		this.giftType = giftType.ToString ();
	}

	public GiftRequest (List<string> uids, string source, GiftType giftType, string id, string data)
	{
		this.uids = uids;
		this.source = source;
		this.giftType = giftType.ToString ();
		this.id = id;
		this.data = data;
	}
		
	public static GiftRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static GiftRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new GiftRequest ();
		var arruids = source.GetArray ("uids");
		if (arruids != null) {
			instance.uids = new List<string> ();
			foreach (var element in arruids) {
				var item = element.Str;
				instance.uids.Add (item);
			}
		}
		instance.source = source.GetString ("source");
		instance.giftType = source.GetString ("giftType");
		instance.id = source.GetString ("id");
		instance.data = source.GetString ("data");
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "GiftRequest");
		if (uids != null) {
			var arrUids = new JSONArray ();
			// Every entry must be non-null, since ToString is called on each one.
			foreach (var element in uids) {
				arrUids.Add (element.ToString ());
			}
			jsonObject.Add ("uids", arrUids);
		}
		if (source != null) {
			jsonObject.Add ("source", source);
		}
		if (giftType != null) {
			jsonObject.Add ("giftType", giftType);
		}
		if (id != null) {
			jsonObject.Add ("id", id);
		}
		if (data != null) {
			jsonObject.Add ("data", data);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/gift";
		}
	}
	/// <summary>
	/// friends must be non-null, and the uids keep its order. The "" defaults are not null, so the
	/// id and data keys are still written when the caller omits them.
	/// </summary>
	public static AbstractRequest GetGiftRequest(List<FriendInfo> friends, GiftType giftType, string id  = "", string data = "")
	{
		List<string> uids = new List<string>();
		foreach (var friend in friends) {
			uids.Add (friend.uid);
		}
		return Server.WrapRequest (new GiftRequest (uids, The.paymentService.GetPartnerName(), giftType, id, data));
	}
}
