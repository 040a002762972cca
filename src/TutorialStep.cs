/*
 * Describes one tutorial step: its kind, spell and color, the popup offset, and a grid of rows
 * whose cells say which positions are visible and which may move. CanMoveCell and IsCellVisible
 * both go through GetCell, which treats out-of-range positions as a missing cell and so answers
 * false. JSON conversion omits None enums, a zero offset and a null row list, and it nests
 * TutorialRow and TutorialCell for the grid.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Boomlagoon.JSON;

[Serializable]
public class TutorialStep {

	public TutorialKind tutorialKind;
	public SpellKind spellTutorial;
	public ColorKind colorKind;

	public Vector2 popupOffset;
	
	public List<TutorialRow> rows;
	
	public TutorialStep() {}
	
	public bool CanMoveCell(int row, int column)
	{
		var cellConfig = GetCell(row, column);
		return cellConfig != null && cellConfig.canMove;
	}
	
	/// <summary>
	/// Only the upper bounds are checked. rows must be non-null, indexes must be non-negative, and
	/// each row up to the one asked for must be non-null, or indexing throws.
	/// </summary>
	TutorialCell GetCell(int row, int column)
	{
		if (row >= rows.Count)
			return null;
		
		if (column >= rows[row].cells.Count)
			return null;
		
		return rows[row].cells[column];
	}
	
	public bool IsCellVisible(int row, int column)
	{
		var cellConfig = GetCell(row, column);
		return cellConfig != null && cellConfig.isVisible;
	}
	
	#region Serialization
	static public TutorialStep Deserialize(string s) 
	{
		return TutorialStep.DeserializeJson(JsonObject.Parse(s));
	}
	static public TutorialStep DeserializeJson(JsonObject source) 
	{
		if (source == null)
		{		
			return null;
		}
		
		TutorialStep target = new TutorialStep();
		
		target.tutorialKind = TutorialKind.None;
		try
		{
			string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("tutorialKind"));
			if (val != string.Empty)
				target.tutorialKind = (TutorialKind)Enum.Parse(typeof(TutorialKind), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}
		
		target.spellTutorial = SpellKind.None;
		try
		{
			string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("spellTutorial"));
			if (val != string.Empty)
				target.spellTutorial = (SpellKind)Enum.Parse(typeof(SpellKind), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}
		
		target.colorKind = ColorKind.None;
		try
		{
			string val = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("colorKind"));
			if (val != string.Empty)
				target.colorKind = (ColorKind)Enum.Parse(typeof(ColorKind), val);
		}
		catch (Exception ex)
		{	Debug.LogError("Enum parse error " + ex);
		}
		
		// The offset is read with GetVector2 from the two-element array that SerializeJson writes.
		target.popupOffset = source.GetVector2("popupOffset");
		
		JSONArray rows = source.GetArray("rows");
		if (rows != null)
		{
			target.rows = new List<TutorialRow>();
			foreach (var rowVal in rows)
			{
				TutorialRow row = TutorialRow.DeserializeJson(rowVal.Obj);
				target.rows.Add(row);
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
		
		if (tutorialKind != TutorialKind.None)
			destination.Add("tutorialKind", Utils.EncodeNonAsciiCharacters(tutorialKind.ToString()));
		if (spellTutorial != SpellKind.None)
			destination.Add("spellTutorial", Utils.EncodeNonAsciiCharacters(spellTutorial.ToString()));
		if (colorKind != ColorKind.None)
			destination.Add("colorKind", Utils.EncodeNonAsciiCharacters(colorKind.ToString()));
		
		// A zero offset is omitted. Otherwise it is written as the array [x, y].
		if (popupOffset != default(Vector2))
		{
			JSONArray popupOffsetArray = new JSONArray {
				popupOffset.x,
				popupOffset.y
			};
			destination.Add("popupOffset", popupOffsetArray);
		}
		
		if (rows != null)
		{
			JSONArray rowsArray = new JSONArray();
			foreach (TutorialRow row in rows)
			{
				if (row != null)
					rowsArray.Add(row.SerializeJson());
				else
					rowsArray.Add(new JSONValue((JsonObject)null));
			}
			destination.Add("rows", rowsArray);
		}
		
		return destination;
	}
	#endregion
	
}
