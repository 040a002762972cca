/*
 * Defines the serializable data types for a level layout and its test scripts, each with a
 * hand-written round trip through Boomlagoon.JSON. For every type, Deserialize(string) parses the
 * text and passes the object to DeserializeJson, and Serialize() renders the result of
 * SerializeJson. Container types such as Row, Test, TestRow and WinTarget call the same pair of
 * methods on their children, so one call on an outer object walks the whole tree. On write, fields
 * holding zero, false or null are left out; on read, enum fields are matched by name and fall back
 * to a fixed member when absent or unparsable. CellConfig, TeleportConfig and Gate also carry
 * small editing and geometry helpers that other code calls on the deserialized objects.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class Row
{

	/// <summary>
	/// Stays null after the parameterless constructor or after DeserializeJson reads a source
	/// without a "cells" array, so callers must check for null before iterating.
	/// </summary>
	public List<CellConfig> cells;

	public Row()
	{

	}

	/// <summary>
	/// Builds maxColumnCount cells, each from LevelConfigBoard.GetDefaultCell(); a zero or negative
	/// count leaves an empty list. When item is supplied it overrides startItem on every cell, so
	/// for example new Row(0, 9, someKind) yields nine default cells that all start with someKind.
	/// </summary>
	public Row(int rowNumber, int maxColumnCount, ItemKind? item = null)
	{
	int max_1 = maxColumnCount;
	cells = new List<CellConfig>();
	for (int i_2 = 0; i_2 < max_1; i_2++)
	{
		var cell_3 = LevelConfigBoard.GetDefaultCell();
		if (item.HasValue)
		{
			cell_3.startItem = item.Value;
		}
		cells.Add(cell_3);
	}
	}

	public static Row Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Returns null for a null source. A missing "cells" array leaves cells null rather than empty.
	/// Each element goes through CellConfig.DeserializeJson, which returns null for a null object,
	/// so list positions are kept.
	/// </summary>
	public static Row DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new Row();
		{
			var jsonArray_5 = source.GetArray("cells");
			if (jsonArray_5 != null)
			{
				result.cells = new List<CellConfig>();
				foreach (var jsonValue_4 in jsonArray_5)
				{
					var item_7 = CellConfig.DeserializeJson(jsonValue_4.Obj);
					result.cells.Add(item_7);
				}
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	/// <summary>
	/// When cells is null the "cells" key is omitted entirely, which DeserializeJson reads back as
	/// a null list.
	/// </summary>
	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (cells != null)
		{
			var jsonArray_1 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_0 in cells)
			{
				if (element_0 != null)
				{
					jsonArray_1.Add(element_0.SerializeJson());
				}
				else
				{
					// A null cell is written as a JSON null instead of being skipped, so the
					// column index of every later cell stays the same after a round trip.
					jsonArray_1.Add(new Boomlagoon.JSON.JSONValue((Boomlagoon.JSON.JsonObject)null));
				}
			}
			result.Add("cells", jsonArray_1);
		}

		return result;
	}

}
[System.Serializable]
public class CellConfig
{
	public const int ColorOffset = 1;
	public bool isAvalable;
	/// <summary>
	/// Starts true here, but DeserializeJson assigns it directly from GetBoolean, so the
	/// initializer has no effect on a deserialized cell.
	/// </summary>
	public bool isPassable = true;
	public ItemKind startItem;
	public ColorKind startColor;
	public CellKind cellKind;
	public bool cage;
	public bool collector;
	public TeleportConfig teleport;
	public SpellKind bonusBooster;
	public GravityDirection gravity;
	public GeneratorState generator;
	public int lives;
	public bool wall;
	public bool wallHorizontal;
	public bool changeling;
	public int checkpoint;

	public CellConfig()
	{

	}

	public static CellConfig Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Fields are read in the same key names SerializeJson writes. Booleans and integers are
	/// assigned directly from the getter. Each enum field is first set to a fallback, then replaced
	/// only when a non-empty decoded name parses. Any exception from decoding or Enum.Parse is
	/// logged and the fallback is kept, so one bad enum does not stop the rest of the cell from
	/// loading.
	/// </summary>
	public static CellConfig DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new CellConfig();
		result.isAvalable = source.GetBoolean("isAvalable");
		result.isPassable = source.GetBoolean("isPassable");
		{
			// SerializeJson omits an enum whose underlying value is 0, so an omitted value reads
			// back correctly only if this fallback is the zero member; the same holds for every
			// enum fallback below.
			result.startItem = ItemKind.None;
			try
			{
				// Names were written through Utils.EncodeNonAsciiCharacters and must be decoded
				// before Enum.Parse, which matches the member name exactly and is case-sensitive.
				var value_2 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startItem"));
				if (value_2 != string.Empty)
				{
					result.startItem = (ItemKind)Enum.Parse(typeof(ItemKind), value_2);
				}
			}

			catch (Exception exception_0)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_0);
			}
		}
		{
			result.startColor = ColorKind.None;
			try
			{
				var value_3 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("startColor"));
				if (value_3 != string.Empty)
				{
					result.startColor = (ColorKind)Enum.Parse(typeof(ColorKind), value_3);
				}
			}

			catch (Exception exception_4)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_4);
			}
		}
		{
			result.cellKind = CellKind.Normal;
			try
			{
				var value_5 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("cellKind"));
				if (value_5 != string.Empty)
				{
					result.cellKind = (CellKind)Enum.Parse(typeof(CellKind), value_5);
				}
			}

			catch (Exception exception_6)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_6);
			}
		}
		result.cage = source.GetBoolean("cage");
		result.collector = source.GetBoolean("collector");
		{
			// The teleport stays null when the key is absent, which TeleportEnabled treats as
			// disabled.
			var jsonObject_7 = source.GetObject("teleport");
			if (jsonObject_7 != null)
			{
				result.teleport = TeleportConfig.DeserializeJson(jsonObject_7);
			}
		}
		{
			result.bonusBooster = SpellKind.None;
			try
			{
				var value_8 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("bonusBooster"));
				if (value_8 != string.Empty)
				{
					result.bonusBooster = (SpellKind)Enum.Parse(typeof(SpellKind), value_8);
				}
			}

			catch (Exception exception_9)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_9);
			}
		}
		{
			result.gravity = GravityDirection.Down;
			try
			{
				var value_10 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("gravity"));
				if (value_10 != string.Empty)
				{
					result.gravity = (GravityDirection)Enum.Parse(typeof(GravityDirection), value_10);
				}
			}

			catch (Exception exception_11)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_11);
			}
		}
		{
			result.generator = GeneratorState.Default;
			try
			{
				var value_12 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("generator"));
				if (value_12 != string.Empty)
				{
					result.generator = (GeneratorState)Enum.Parse(typeof(GeneratorState), value_12);
				}
			}

			catch (Exception exception_13)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_13);
			}
		}
		// The long from the JSON is narrowed to int by the cast.
		result.lives = (int)source.GetLong("lives");
		result.wall = source.GetBoolean("wall");
		result.wallHorizontal = source.GetBoolean("wallHorizontal");
		result.changeling = source.GetBoolean("changeling");
		result.checkpoint = (int)source.GetLong("checkpoint");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	/// <summary>
	/// Writes only fields that differ from zero, false or null, which keeps the level text short.
	/// Enums are written by member name, not by number, so reordering enum members does not change
	/// stored levels, but renaming a member breaks loading of old data.
	/// </summary>
	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (isAvalable)
		{
			result.Add("isAvalable", isAvalable);
		}

		// A false isPassable is stored as the absence of the key.
		if (isPassable)
		{
			result.Add("isPassable", isPassable);
		}

		if (startItem != 0)
		{
			result.Add("startItem", Utils.EncodeNonAsciiCharacters(startItem.ToString()));
		}

		if (startColor != 0)
		{
			result.Add("startColor", Utils.EncodeNonAsciiCharacters(startColor.ToString()));
		}

		if (cellKind != 0)
		{
			result.Add("cellKind", Utils.EncodeNonAsciiCharacters(cellKind.ToString()));
		}

		if (cage)
		{
			result.Add("cage", cage);
		}

		if (collector)
		{
			result.Add("collector", collector);
		}

		if (teleport != null)
		{
			result.Add("teleport", teleport.SerializeJson());
		}

		if (bonusBooster != 0)
		{
			result.Add("bonusBooster", Utils.EncodeNonAsciiCharacters(bonusBooster.ToString()));
		}

		if (gravity != 0)
		{
			result.Add("gravity", Utils.EncodeNonAsciiCharacters(gravity.ToString()));
		}

		if (generator != 0)
		{
			result.Add("generator", Utils.EncodeNonAsciiCharacters(generator.ToString()));
		}

		if (lives != 0)
		{
			result.Add("lives", lives);
		}

		if (wall)
		{
			result.Add("wall", wall);
		}

		if (wallHorizontal)
		{
			result.Add("wallHorizontal", wallHorizontal);
		}

		if (changeling)
		{
			result.Add("changeling", changeling);
		}

		if (checkpoint != 0)
		{
			result.Add("checkpoint", checkpoint);
		}

		return result;
	}
	/// <summary>
	/// Resets the cell's content back to empty while leaving isAvalable, isPassable, lives and
	/// checkpoint as they were.
	/// </summary>
	public void Clear()
	{
		cage = false;
		collector = false;
		teleport = null;
		cellKind = CellKind.Normal;
		startItem = ItemKind.None;
		startColor = ColorKind.None;

		if (teleport != null)
		{
			teleport.Disable();
		}
		bonusBooster = SpellKind.None;
		gravity = GravityDirection.Down;
		generator = GeneratorState.Default;
		wall = false;
		wallHorizontal = false;
		changeling = false;
	}

	/// <summary>
	/// Clear runs first so that all content fields are reset; the cell is then marked available and
	/// given a normal starting item.
	/// </summary>
	public void SetDefault()
	{
		Clear();
		isAvalable = true;
		cellKind = CellKind.Normal;
		startItem = ItemKind.Normal;
		startColor = ColorKind.None;
	}

	/// <summary>
	/// A null teleport counts as disabled, so callers need no separate null check.
	/// </summary>
	public bool TeleportEnabled()
	{
		return teleport != null && teleport.Enabled();
	}
	public bool IsCellOverCandy()
	{
		return false;
	}

	/// <summary>
	/// True only for the MovingJelly kind.
	/// </summary>
	public bool IsJellyOverCandy()
	{
		return cellKind == CellKind.MovingJelly;
	}

	/// <summary>
	/// True only when both conditions hold: the cell is one of the four jelly levels and its start
	/// item is one of the seven listed kinds (chocolate, chocolate generator, the four creme
	/// levels, or cake).
	/// </summary>
	public bool IsJellyInvisible()
	{
		return (cellKind == CellKind.Jelly1 || 
			cellKind == CellKind.Jelly2 ||
			cellKind == CellKind.Jelly3 ||
			cellKind == CellKind.Jelly4) &&
			(startItem == ItemKind.Chocolate ||
			startItem == ItemKind.ChocolateGenerator ||
			startItem == ItemKind.Creme1 ||
			startItem == ItemKind.Creme2 ||
			startItem == ItemKind.Creme3 ||
			startItem == ItemKind.Creme4 ||
			startItem == ItemKind.Cake);
	}
}

[System.Serializable]
public class TeleportConfig
{

	public int column;
	public int row;
	public bool enabled;

	public TeleportConfig()
	{

	}

	public static TeleportConfig Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Returns null for a null source; the coordinates and the flag are read unconditionally.
	/// </summary>
	public static TeleportConfig DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new TeleportConfig();
		result.column = (int)source.GetLong("column");
		result.row = (int)source.GetLong("row");
		result.enabled = source.GetBoolean("enabled");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	/// <summary>
	/// Column 0, row 0 and a false flag are all omitted, so a teleport pointing at 0,0 serializes
	/// to an empty object.
	/// </summary>
	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (column != 0)
		{
			result.Add("column", column);
		}

		if (row != 0)
		{
			result.Add("row", row);
		}

		if (enabled)
		{
			result.Add("enabled", enabled);
		}

		return result;
	}
	public void Disable()
	{
		enabled = false;
	}

	public bool Enabled()
	{
		return enabled;
    }

	/// <summary>
	/// Besides setting the flag, the pair -1,-1 is moved to 0,0; any other pair, including one with
	/// a single -1, is kept unchanged.
	/// </summary>
	public void Enable()
	{
		enabled = true;

		if(column == -1 && row == -1)
		{
			column = 0;
			row = 0;
		}
	}
}

[System.Serializable]
public class CandyWeight
{

	public ItemKind candy;
	public ColorKind color;
	public int weight;

	public CandyWeight()
	{

	}

	public static CandyWeight Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Both enum fields fall back when missing or unparsable, with the error logged; weight is
	/// assigned directly from the JSON.
	/// </summary>
	public static CandyWeight DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new CandyWeight();
		{
			result.candy = ItemKind.None;
			try
			{
				var value_14 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("candy"));
				if (value_14 != string.Empty)
				{
					result.candy = (ItemKind)Enum.Parse(typeof(ItemKind), value_14);
				}
			}

			catch (Exception exception_15)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_15);
			}
		}
		{
			result.color = ColorKind.None;
			try
			{
				var value_16 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("color"));
				if (value_16 != string.Empty)
				{
					result.color = (ColorKind)Enum.Parse(typeof(ColorKind), value_16);
				}
			}

			catch (Exception exception_17)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_17);
			}
		}
		result.weight = (int)source.GetLong("weight");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (candy != 0)
		{
			result.Add("candy", Utils.EncodeNonAsciiCharacters(candy.ToString()));
		}

		if (color != 0)
		{
			result.Add("color", Utils.EncodeNonAsciiCharacters(color.ToString()));
		}

		if (weight != 0)
		{
			result.Add("weight", weight);
		}

		return result;
	}

}
[System.Serializable]
public class Gate
{

	public int coord;
	public int section;
	public GateSide side;

	public Gate()
	{

	}

	public static Gate Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	public static Gate DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new Gate();
		result.coord = (int)source.GetLong("coord");
		result.section = (int)source.GetLong("section");
		{
			// Up is the fallback when the side is missing or fails to parse; the error is logged
			// and the gate still loads.
			result.side = GateSide.Up;
			try
			{
				var value_18 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("side"));
				if (value_18 != string.Empty)
				{
					result.side = (GateSide)Enum.Parse(typeof(GateSide), value_18);
				}
			}

			catch (Exception exception_19)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_19);
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (coord != 0)
		{
			result.Add("coord", coord);
		}

		if (section != 0)
		{
			result.Add("section", section);
		}

		if (side != 0)
		{
			result.Add("side", Utils.EncodeNonAsciiCharacters(side.ToString()));
		}

		return result;
	}
	/// <summary>
	/// Checks whether x,y is the position one step outside the board in front of this gate, found
	/// by GetShiftedCoords with an offset of 1. For a Left gate at coord 4 that position is (-1,
	/// 4), so FitCoords(w, h, -1, 4) is true.
	/// </summary>
	public bool FitCoords(int width, int height, int x, int y)
	{
		int beforeY;
		int beforeX;

		GetShiftedCoords(width, height, 1, 1, out beforeX, out beforeY);

		return x == beforeX && y == beforeY;
	}

	/// <summary>
	/// Maps side and coord to a position just outside the board: Up gives (coord, -beforeY), Right
	/// gives (width, coord), Down gives (coord, height), Left gives (-beforeX, coord). On a 9 by 9
	/// board, a Right gate at coord 3 yields (9, 3). The beforeX and beforeY offsets only affect
	/// the Up and Left sides; Right and Down always sit exactly one past the last index. A side
	/// value outside the four cases throws.
	/// </summary>
	public void GetShiftedCoords(int width, int height, int beforeX, int beforeY, out int x1, out int y1)
	{
		switch (side)
		{
			case GateSide.Up:
				x1 = coord;
				y1 = -beforeY;
				break;
			case GateSide.Right:
				x1 = width;
				y1 = coord;
				break;
			case GateSide.Down:
				x1 = coord;
				y1 = height;
				break;
			case GateSide.Left:
				x1 = -beforeX;
				y1 = coord;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// Right turns 90 degrees around Z and Left turns -90; Up, Down and any other value use no
	/// rotation.
	/// </summary>
	public UnityEngine.Quaternion GetRotation()
	{
		switch (side)
		{
			case GateSide.Up:
				return UnityEngine.Quaternion.identity;
			case GateSide.Right:
				return UnityEngine.Quaternion.Euler(0, 0, 90);
			case GateSide.Down:
				return UnityEngine.Quaternion.identity;
			case GateSide.Left:
				return UnityEngine.Quaternion.Euler(0, 0, -90);
			default:
				return UnityEngine.Quaternion.identity;
		}
	}
}


[System.Serializable]
public class Checkpoint
{

	public int setMoves;

	public Checkpoint()
	{

	}

	public static Checkpoint Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Returns null for a null source; setMoves is read directly, and SerializeJson leaves it out
	/// when it is 0.
	/// </summary>
	public static Checkpoint DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new Checkpoint();
		result.setMoves = (int)source.GetLong("setMoves");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (setMoves != 0)
		{
			result.Add("setMoves", setMoves);
		}

		return result;
	}

}
[System.Serializable]
public class Test
{

	/// <summary>
	/// Both lists start empty, and DeserializeJson keeps these empty lists when the source lacks
	/// the matching array, so Exists can read moves.Count after loading.
	/// </summary>
	public List<TestMove> moves = new List<TestMove>();
	public List<TestRow> rows = new List<TestRow>();
	/// <summary>
	/// DeserializeJson overwrites this field from the JSON without a presence check, so the default
	/// of 30 holds only for objects built in code.
	/// </summary>
	public int timeLimit = 30;
	public int needScores;

	public Test()
	{

	}

	public static Test Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Nested moves and rows are rebuilt through TestMove.DeserializeJson and
	/// TestRow.DeserializeJson in array order; a JSON null element becomes a null entry.
	/// </summary>
	public static Test DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new Test();
		result.needScores = (int)source.GetLong("needScores");
		{
			var jsonArray_21 = source.GetArray("moves");
			if (jsonArray_21 != null)
			{
				result.moves = new List<TestMove>();
				foreach (var jsonValue_20 in jsonArray_21)
				{
					var item_23 = TestMove.DeserializeJson(jsonValue_20.Obj);
					result.moves.Add(item_23);
				}
			}
		}
		{
			var jsonArray_25 = source.GetArray("rows");
			if (jsonArray_25 != null)
			{
				result.rows = new List<TestRow>();
				foreach (var jsonValue_24 in jsonArray_25)
				{
					var item_27 = TestRow.DeserializeJson(jsonValue_24.Obj);
					result.rows.Add(item_27);
				}
			}
		}
		result.timeLimit = (int)source.GetLong("timeLimit");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (needScores != 0)
		{
			result.Add("needScores", needScores);
		}

		if (moves != null)
		{
			var jsonArray_29 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_28 in moves)
			{
				if (element_28 != null)
				{
					jsonArray_29.Add(element_28.SerializeJson());
				}
				else
				{
					jsonArray_29.Add(new Boomlagoon.JSON.JSONValue((Boomlagoon.JSON.JsonObject)null));
				}
			}
			result.Add("moves", jsonArray_29);
		}

		if (rows != null)
		{
			var jsonArray_31 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_30 in rows)
			{
				if (element_30 != null)
				{
					jsonArray_31.Add(element_30.SerializeJson());
				}
				else
				{
					jsonArray_31.Add(new Boomlagoon.JSON.JSONValue((Boomlagoon.JSON.JsonObject)null));
				}
			}
			result.Add("rows", jsonArray_31);
		}

		if (timeLimit != 0)
		{
			result.Add("timeLimit", timeLimit);
		}
		return result;
	}
	/// <summary>
	/// A test counts as present when it has at least one move; rows and scores are not considered.
	/// </summary>
	public bool Exists()
	{
		return moves.Count > 0;
	}

}
[System.Serializable]
public class TestMove
{

	public Coords combo1;
	public Coords combo2;
	public float waitAfter;

	public TestMove()
	{

	}

	public static TestMove Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Each combo stays null when its key is absent; waitAfter is kept at 0 when the JSON number
	/// comes back as NaN.
	/// </summary>
	public static TestMove DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new TestMove();
		{
			var jsonObject_32 = source.GetObject("combo1");
			if (jsonObject_32 != null)
			{
				result.combo1 = Coords.DeserializeJson(jsonObject_32);
			}
		}
		{
			var jsonObject_33 = source.GetObject("combo2");
			if (jsonObject_33 != null)
			{
				result.combo2 = Coords.DeserializeJson(jsonObject_33);
			}
		}
		{
			var tempNumber_34 = (float)source.GetNumber("waitAfter");
			if (!float.IsNaN(tempNumber_34))
			{
				result.waitAfter = tempNumber_34;
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (combo1 != null)
		{
			result.Add("combo1", combo1.SerializeJson());
		}

		if (combo2 != null)
		{
			result.Add("combo2", combo2.SerializeJson());
		}

		// A wait of exactly 0 seconds is omitted and reads back as 0.
		if (waitAfter != 0)
		{
			result.Add("waitAfter", waitAfter);
		}

		return result;
	}

}
[System.Serializable]
public class TestRow
{

	public List<TestCell> cells= new List<TestCell>();

	public TestRow()
	{

	}

	/// <summary>
	/// Fills the row with maxColumnCount fresh TestCell objects, so every column has an entry even
	/// before any expectations are set.
	/// </summary>
	public TestRow(int rowNumber, int maxColumnCount)
	{
	int max_36 = maxColumnCount;
	cells = new List<TestCell>();
	for (int i_37 = 0; i_37 < max_36; i_37++)
	{
		cells.Add(new TestCell());
	}
	}

	public static TestRow Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// A missing "cells" array keeps the empty list from the field initializer instead of setting
	/// null.
	/// </summary>
	public static TestRow DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new TestRow();
		{
			var jsonArray_39 = source.GetArray("cells");
			if (jsonArray_39 != null)
			{
				result.cells = new List<TestCell>();
				foreach (var jsonValue_38 in jsonArray_39)
				{
					var item_41 = TestCell.DeserializeJson(jsonValue_38.Obj);
					result.cells.Add(item_41);
				}
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (cells != null)
		{
			var jsonArray_43 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_42 in cells)
			{
				if (element_42 != null)
				{
					jsonArray_43.Add(element_42.SerializeJson());
				}
				else
				{
					jsonArray_43.Add(new Boomlagoon.JSON.JSONValue((Boomlagoon.JSON.JsonObject)null));
				}
			}
			result.Add("cells", jsonArray_43);
		}

		return result;
	}

}
[System.Serializable]
public class Coords
{

	public int x;
	public int y;

	public Coords()
	{

	}

	public static Coords Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Both coordinates default to whatever GetLong returns for a missing key; SerializeJson omits
	/// zeros, so (0, 0) becomes an empty object.
	/// </summary>
	public static Coords DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new Coords();
		result.x = (int)source.GetLong("x");
		result.y = (int)source.GetLong("y");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (x != 0)
		{
			result.Add("x", x);
		}

		if (y != 0)
		{
			result.Add("y", y);
		}

		return result;
	}

	/// <summary>
	/// Returns a readable form; for x 2 and y 5 this gives "X: 2, Y: 5".
	/// </summary>
	public override string ToString()
	{
		return String.Format("X: {0}, Y: {1}", x, y);
	}

}
[System.Serializable]
public class TestCell
{

	public TestCellResult result;
	public ItemKind itemKind;
	public int lives;
	public CellKind cellKind;
	public bool boolean;

	public TestCell()
	{

	}

	public static TestCell Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Same pattern as CellConfig: each enum gets a fallback, is replaced only on a successful
	/// parse, and logs any exception; lives and boolean are read directly.
	/// </summary>
	public static TestCell DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new TestCell();
		{
			result.result = TestCellResult.None;
			try
			{
				var value_44 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("result"));
				if (value_44 != string.Empty)
				{
					result.result = (TestCellResult)Enum.Parse(typeof(TestCellResult), value_44);
				}
			}

			catch (Exception exception_45)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_45);
			}
		}
		{
			result.itemKind = ItemKind.None;
			try
			{
				var value_46 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("itemKind"));
				if (value_46 != string.Empty)
				{
					result.itemKind = (ItemKind)Enum.Parse(typeof(ItemKind), value_46);
				}
			}

			catch (Exception exception_47)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_47);
			}
		}
		result.lives = (int)source.GetLong("lives");
		{
			result.cellKind = CellKind.Normal;
			try
			{
				var value_48 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("cellKind"));
				if (value_48 != string.Empty)
				{
					result.cellKind = (CellKind)Enum.Parse(typeof(CellKind), value_48);
				}
			}

			catch (Exception exception_49)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_49);
			}
		}
		result.boolean = source.GetBoolean("boolean");
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		// The local named result hides the field of the same name, so the field is reached through
		// this.result below.
		var result = new Boomlagoon.JSON.JsonObject();
		if (this.result != 0)
		{
			result.Add("result", Utils.EncodeNonAsciiCharacters(this.result.ToString()));
		}

		if (itemKind != 0)
		{
			result.Add("itemKind", Utils.EncodeNonAsciiCharacters(itemKind.ToString()));
		}

		if (lives != 0)
		{
			result.Add("lives", lives);
		}

		if (cellKind != 0)
		{
			result.Add("cellKind", Utils.EncodeNonAsciiCharacters(cellKind.ToString()));
		}

		if (boolean)
		{
			result.Add("boolean", boolean);
		}

		return result;
	}

}
[System.Serializable]
public class WinTarget
{

	public WinCondition WinCondition;
	public List<ItemCount> TargetCandies= new List<ItemCount>();

	public WinTarget()
	{

	}

	public static WinTarget Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// WinCondition falls back when the key is missing or unparsable; a missing TargetCandies array
	/// keeps the empty list from the field initializer.
	/// </summary>
	public static WinTarget DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new WinTarget();
		{
			// The enum type is qualified with global:: because the field being assigned has the
			// same name as the type.
			result.WinCondition = global::WinCondition.None;
			try
			{
				var value_50 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("WinCondition"));
				if (value_50 != string.Empty)
				{
					result.WinCondition = (WinCondition)Enum.Parse(typeof(WinCondition), value_50);
				}
			}

			catch (Exception exception_51)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_51);
			}
		}
		{
			var jsonArray_53 = source.GetArray("TargetCandies");
			if (jsonArray_53 != null)
			{
				result.TargetCandies = new List<ItemCount>();
				foreach (var jsonValue_52 in jsonArray_53)
				{
					var item_55 = ItemCount.DeserializeJson(jsonValue_52.Obj);
					result.TargetCandies.Add(item_55);
				}
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (WinCondition != 0)
		{
			result.Add("WinCondition", Utils.EncodeNonAsciiCharacters(WinCondition.ToString()));
		}

		if (TargetCandies != null)
		{
			var jsonArray_57 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_56 in TargetCandies)
			{
				if (element_56 != null)
				{
					jsonArray_57.Add(element_56.SerializeJson());
				}
				else
				{
					jsonArray_57.Add(new Boomlagoon.JSON.JSONValue((Boomlagoon.JSON.JsonObject)null));
				}
			}
			result.Add("TargetCandies", jsonArray_57);
		}

		return result;
	}

}
[System.Serializable]
public class LevelParameters
{

	public Campaign campaign;
	public int index;
	public int indexTotal;
	public LevelType levelType;

	public LevelParameters()
	{

	}

	public static LevelParameters Deserialize(string s)
	{
		return DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	/// <summary>
	/// Campaign and level type fall back when the key is missing or unparsable, with the error
	/// logged; both indices are read directly from the JSON.
	/// </summary>
	public static LevelParameters DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		if (source == null)
		{
			return null;
		}

		var result = new LevelParameters();
		{
			result.campaign = Campaign.None;
			try
			{
				var value_58 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("campaign"));
				if (value_58 != string.Empty)
				{
					result.campaign = (Campaign)Enum.Parse(typeof(Campaign), value_58);
				}
			}

			catch (Exception exception_59)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_59);
			}
		}
		result.index = (int)source.GetLong("index");
		result.indexTotal = (int)source.GetLong("indexTotal");
		{
			result.levelType = LevelType.Normal;
			try
			{
				var value_60 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("levelType"));
				if (value_60 != string.Empty)
				{
					result.levelType = (LevelType)Enum.Parse(typeof(LevelType), value_60);
				}
			}

			catch (Exception exception_61)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_61);
			}
		}
		return result;
	}

	public string Serialize()
	{
		return SerializeJson().ToString();
	}

	/// <summary>
	/// Zero indices and zero-valued enum members are left out, so a default LevelParameters
	/// serializes to an empty object.
	/// </summary>
	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		if (campaign != 0)
		{
			result.Add("campaign", Utils.EncodeNonAsciiCharacters(campaign.ToString()));
		}

		if (index != 0)
		{
			result.Add("index", index);
		}

		if (indexTotal != 0)
		{
			result.Add("indexTotal", indexTotal);
		}

		if (levelType != 0)
		{
			result.Add("levelType", Utils.EncodeNonAsciiCharacters(levelType.ToString()));
		}

		return result;
	}

}
