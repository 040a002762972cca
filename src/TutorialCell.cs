/*
 * Holds a single tutorial cell's visibility and movability flags and converts them to and from
 * JSON. Only flags that are true are written, so a cell with both flags false serializes to an
 * empty object.
 */
using System;

using UnityEngine;

using Boomlagoon.JSON;

[Serializable]
public class TutorialCell {

	public bool isVisible;
	public bool canMove;
	
	public TutorialCell() {}
	
	#region Serialization
	static public TutorialCell Deserialize(string s) 
	{
		return TutorialCell.DeserializeJson(JsonObject.Parse(s));
	}
	static public TutorialCell DeserializeJson(JsonObject source) 
	{
		if (source == null)
		{		
			return null;
		}
		
		TutorialCell target = new TutorialCell();
		
		target.isVisible = source.GetBoolean("isVisible");
		target.canMove = source.GetBoolean("canMove");
		
		return target;
	}
	
	public string Serialize() 
	{
		return SerializeJson().ToString();
	}
	public JsonObject SerializeJson() 
	{
		JsonObject destination = new JsonObject();
		
		if (isVisible)
			destination.Add("isVisible", isVisible);
		if (canMove)
			destination.Add("canMove", canMove);
		
		return destination;
	}
	#endregion
	
}
