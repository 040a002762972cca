/*
 * Describes one generator entry as an item kind and color plus an Interval and a Count, with JSON
 * conversion in both directions. Serialization skips None enums and zero numbers. Deserialization
 * falls back to None when an enum is empty or fails to parse, logging instead of throwing. The
 * color is stored under the key "ColorKind", not the "Color" key that ItemCount uses.
 */
using System;
using UnityEngine;

using Boomlagoon.JSON;

[Serializable]
public class ItemGeneratorConfig {
    public ItemKind ItemKind;
    public ColorKind ColorKind;

    public int Interval;
    public int Count;

    /// <summary>
    /// Neither JSON method writes or reads this field, so it is 0 on every instance that
    /// DeserializeJson builds.
    /// </summary>
    internal int Generated;
	
	public ItemGeneratorConfig() {}
	
    #region Serialization
    static public ItemGeneratorConfig Deserialize(string s) 
	{
		return ItemGeneratorConfig.DeserializeJson(JsonObject.Parse(s));
	}
	static public ItemGeneratorConfig DeserializeJson(JsonObject source) 
	{
		if (source == null)
		{
			return null;
		}
		
		ItemGeneratorConfig target = new ItemGeneratorConfig();
		
		target.ItemKind = ItemKind.None;
		try 
		{
			string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("ItemKind"));
			if (val != string.Empty)
				target.ItemKind = (ItemKind)Enum.Parse(typeof(ItemKind), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}
		
		target.ColorKind = ColorKind.None;
		try 
		{
			string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("ColorKind"));
			if (val != string.Empty)
				target.ColorKind = (ColorKind)Enum.Parse(typeof(ColorKind), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}
		
		// Both numbers are read as long and narrowed to int. Values outside the int range do not
		// survive the cast.
		target.Interval = (int)source.GetLong("Interval");
		target.Count = (int)source.GetLong("Count");
		
		return target;
	}
	
	public string Serialize() 
	{
		return SerializeJson().ToString();
	}
	public JsonObject SerializeJson() 
	{
		JsonObject destination = new JsonObject();
		
		if (this.ItemKind != ItemKind.None)
			destination.Add("ItemKind", Utils.EncodeNonAsciiCharacters(this.ItemKind.ToString()));
		if (this.ColorKind != ColorKind.None)
			destination.Add("ColorKind", Utils.EncodeNonAsciiCharacters(this.ColorKind.ToString()));
		if (Interval != 0)
			destination.Add("Interval", (long)Interval);
		if (Count != 0)
			destination.Add("Count", (long)Count);
		
		return destination;
	}
	#endregion
}
