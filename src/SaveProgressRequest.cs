/*
 * Carries a save of player progress: the data string, a description, hashes of the current and
 * previous save, and an integer format. Each field maps one-to-one to a JSON key beside the "_t"
 * tag, and url points at the save endpoint. Only the empty constructor exists, so callers set the
 * public fields directly.
 */
using Boomlagoon.JSON;

public class SaveProgressRequest : AbstractRequest
{
	public string data;
	public string desc;
	public string currentSaveHash;
	public string lastSaveHash;
	public int format;

	public SaveProgressRequest ()
	{
	}

	public static SaveProgressRequest Deserialize (string s)
	{
		return DeserializeJson (JsonObject.Parse (s));
	}

	public static SaveProgressRequest DeserializeJson (JsonObject source)
	{
		if (source == null) {
			return null;
		}
		var instance = new SaveProgressRequest ();
		instance.data = source.GetString ("data");
		instance.desc = source.GetString ("desc");
		instance.currentSaveHash = source.GetString ("currentSaveHash");
		instance.lastSaveHash = source.GetString ("lastSaveHash");
		instance.format = (int)source.GetLong ("format");
		return instance;
	}

	public override string Serialize ()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson ()
	{
		var jsonObject = new JsonObject ();
		jsonObject.Add ("_t", "SaveProgressRequest");
		if (data != null) {
			jsonObject.Add ("data", data);
		}
		if (desc != null) {
			jsonObject.Add ("desc", desc);
		}
		if (currentSaveHash != null) {
			jsonObject.Add ("currentSaveHash", currentSaveHash);
		}
		if (lastSaveHash != null) {
			jsonObject.Add ("lastSaveHash", lastSaveHash);
		}
		// Zero counts as unset: format 0 writes no key, while format 2 writes "format": 2.
		if (format != 0) {
			jsonObject.Add ("format", format);
		}
		return jsonObject;
	}

	public override string url {
		get {
			return "save";
		}
	}
}
