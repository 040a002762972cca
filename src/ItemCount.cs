/*
 * Holds a counted requirement for one item kind in one color, and converts it to and from JSON.
 * Decrease and Empty let a caller count the requirement down. Serialization writes only fields
 * that differ from their defaults. Deserialization falls back to None when an enum key is empty or
 * its text fails to parse, logging the error instead of throwing.
 */
using System;
using UnityEngine;

using Boomlagoon.JSON;

[Serializable]
public class ItemCount
{
    public ItemKind		ItemKind;
    public ColorKind	Color;

    public int Count = 1;
	
	public ItemCount() {}
	
	public override string ToString()
	{
		return string.Format("ItemKind: {0}, Color: {1}, Count: {2}", ItemKind, Color, Count);
	}

    public void Decrease()
    {
        Count--;
    }

    /// <summary>
    /// Negative counts also count as empty, so calling Decrease again after reaching zero still
    /// reports empty.
    /// </summary>
    public bool Empty()
    {
        return Count <= 0;
    }
	
    #region Serialization
    static public ItemCount Deserialize(string s) 
	{
		return ItemCount.DeserializeJson(JsonObject.Parse(s));
	}
	static public ItemCount DeserializeJson(JsonObject source) 
	{
		if (source == null)
		{		
			return null;
		}
		
		ItemCount target = new ItemCount();
		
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
		
		target.Color = ColorKind.None;
		try 
		{
			string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("Color"));
			if (val != string.Empty)
				target.Color = (ColorKind)Enum.Parse(typeof(ColorKind), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}
		
		// This overwrites the initializer value of 1. A Count of 0, which SerializeJson omits,
		// therefore comes back as whatever GetLong returns for an absent key.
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
		
		// None values are left out, and DeserializeJson restores None when the key is missing.
		if (this.ItemKind != ItemKind.None)
			destination.Add("ItemKind", Utils.EncodeNonAsciiCharacters(this.ItemKind.ToString()));
		if (this.Color != ColorKind.None)
			destination.Add("Color", Utils.EncodeNonAsciiCharacters(this.Color.ToString()));
		if (Count != 0)
			destination.Add("Count", (long)Count);
		
		return destination;
	}
	#endregion
}
