/*
 * Holds a description, a hash, a createdAt number and a format number, and converts them to and
 * from JSON. DeserializeJson reads the four keys and calls OnDeserialized. SerializeJson writes a
 * "_t" tag followed by each field only when it is non-null or non-zero, and ToString formats all
 * four for display.
 */
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using Boomlagoon.JSON;

//------------------GAME MODELS----------------------//
public class SaveLogInfo : RequestDecoder<SaveLogInfo> {
	public string description;
	public string saveHash;
	public long createdAt;
	public int format;
	public SaveLogInfo() {
	}
	
	public static SaveLogInfo Deserialize(string s) {
		return DeserializeJson(JsonObject.Parse(s));
	}
	
	public static SaveLogInfo DeserializeJson(JsonObject source) {
		if (source == null) {
			return null;
		}
		SaveLogInfo ret = new SaveLogInfo();
		ret.description = source.GetString("description");
		ret.saveHash = source.GetString("saveHash");
		ret.createdAt = source.GetLong("createdAt");
		// The value is read as a long and cast to int, so a value above int.MaxValue does not keep
		// its number.
		ret.format = (int)source.GetLong("format");
		ret.OnDeserialized ();
		return ret;
	}
	
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	
	public JsonObject SerializeJson() {
		JsonObject ret = new JsonObject();
		
		ret.Add("_t", "SaveLogInfo");
		
		if(description != null) {
			ret.Add("description", description);
		}
		
		if(saveHash != null) {
			ret.Add("saveHash", saveHash);
		}
		
		// Zero counts as unset, so a createdAt or format of 0 is left out of the output.
		if(createdAt != 0) {
			ret.Add("createdAt", createdAt);
		}
		
		if(format != 0) {
			ret.Add("format", format);
		}
		
		return ret;
	}
	
	public override string ToString ()
	{
		return string.Format("Description: {0}, SaveHash: {1}, CreatedAt: {2}, Format: {3}", this.description, this.saveHash, this.createdAt, this.format);
	}
}
