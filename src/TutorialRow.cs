/*
 * Holds one tutorial row as a list of cells and converts it to and from JSON, delegating each cell
 * to TutorialCell. A null cell list is not written, and a missing "cells" array reads back as a
 * null list.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Boomlagoon.JSON;

[Serializable]
public class TutorialRow {

	public List<TutorialCell> cells;
	
	/// <summary>
	/// Creates maxColumnCount cells, each hidden and not movable by default.
	/// </summary>
	public TutorialRow(int rowNumber, int maxColumnCount)
	{
		cells = new List<TutorialCell>();
		for (int i = 0; i < maxColumnCount; ++i)
			{
				cells.Add(new TutorialCell());
			}
	}
	
	/// <summary>
	/// Leaves cells null. DeserializeJson fills the list only when the array is present.
	/// </summary>
	public TutorialRow() {}
	
	#region Serialization
	static public TutorialRow Deserialize(string s) 
	{
		return TutorialRow.DeserializeJson(JsonObject.Parse(s));
	}
	static public TutorialRow DeserializeJson(JsonObject source) 
	{
		if (source == null)
		{		
			return null;
		}
		
		TutorialRow target = new TutorialRow();
		
		JSONArray cells = source.GetArray("cells");
		if (cells != null)
		{
			target.cells = new List<TutorialCell>();
			foreach (var cellVal in cells)
			{
				TutorialCell cell = TutorialCell.DeserializeJson(cellVal.Obj);
				target.cells.Add(cell);
			}
		}
		
		return target;
	}
	
	public string Serialize() 
	{
		return SerializeJson().ToString();
	}
	public JsonObject SerializeJson() 
	{
		JsonObject destination = new JsonObject();
		
		if (cells != null)
		{
			JSONArray cellsArray = new JSONArray();
			foreach (TutorialCell cell in cells)
			{
				if (cell != null)
					cellsArray.Add(cell.SerializeJson());
				else
					cellsArray.Add(new JSONValue((JsonObject)null));
			}
			destination.Add("cells", cellsArray);
		}
		
		return destination;
	}
	#endregion
	
}
