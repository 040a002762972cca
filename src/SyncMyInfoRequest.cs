/*
 * Sends the player's own profile to the syncMyInfo endpoint: name, photo, gender, age and
 * language. The five-argument constructor fills every field, SerializeJson writes each one that is
 * set under its own key with the "_t" tag, and DeserializeJson reads them back by the same keys.
 */
using Boomlagoon.JSON;

public class SyncMyInfoRequest : AbstractRequest
{
	public string name;
	public string photo;
	public string gender;
	public int age;
	public string lang;

	public SyncMyInfoRequest ()
	{
	}

	public SyncMyInfoRequest (string name, string photo, string gender, int age, string lang)
	{
		this.name = name;
		this.photo = photo;
		this.gender = gender;
		this.age = age;
		this.lang = lang;
	}

	public static SyncMyInfoRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static SyncMyInfoRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new SyncMyInfoRequest ();
		instance.name = source.GetString ("name");
		instance.photo = source.GetString ("photo");
		instance.gender = source.GetString ("gender");
		instance.age = (int)source.GetLong ("age");
		instance.lang = source.GetString ("lang");
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "SyncMyInfoRequest");
		if (name != null) {
			jsonObject.Add ("name", name);
		}
		if (photo != null) {
			jsonObject.Add ("photo", photo);
		}
		if (gender != null) {
			jsonObject.Add ("gender", gender);
		}
		// Age 0 is treated as unset and left out, so an age of 0 and a missing age look the same
		// in the JSON, while age 25 writes "age": 25.
		if (age != 0) {
			jsonObject.Add ("age", age);
		}
		if (lang != null) {
			jsonObject.Add ("lang", lang);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "integration/syncMyInfo";
		}
	}
}
