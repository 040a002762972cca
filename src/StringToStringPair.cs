/*
 * Holds one key/value string pair and converts it to and from JSON with "key" and "value" fields,
 * parsing text via JsonObject.
 */
using System;
using Boomlagoon.JSON;

//JSON serializable

[System.Serializable]
public class StringToStringPair
{
	public string key;
	public string value;

	public StringToStringPair()
	{

	}

	public static StringToStringPair Deserialize(string s)
	{
		JsonObject source = JsonObject.Parse(s);

		return DeserializeJson(source);
	}

	public static StringToStringPair DeserializeJson(JsonObject source)
	{
		// A null source yields a null pair, not an empty one.
		if( source == null )
			return null;
		
		StringToStringPair stp = new StringToStringPair();
		
		stp.key   = source.GetString("key");
		stp.value = source.GetString("value");
		
		return stp;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject destination = new JsonObject();

		// Null fields are omitted, so a pair with both fields null serializes to an empty object.
		if( key != null )
			destination.Add("key",key);

		if( value != null )
			destination.Add("value",value);
		
		return destination;
	}
}
