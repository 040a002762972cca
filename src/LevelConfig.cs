/*
 * Adds to LevelConfigBoard the size and colour count, the rows of cell configs, extra win targets,
 * generation and timing settings, and a test grid. AddRow and RemoveRow keep the cell rows, the
 * test rows and each tutorial step's rows in step with numberOfRows. The counting methods walk the
 * numberOfRows by numberOfColumns area through GetCell. DeserializeJson fills both these fields
 * and inherited ones such as WinCondition, TargetScore and tutorial from one JSON object.
 * SerializeJson writes them back under the same keys, leaving out fields that hold zero or false.
 */
using System;
using System.Collections.Generic;

using GameSpace;

using UnityEngine;

// The config of a board level: its grid of cells, colours, further win targets, mechanics and test; written to and read from JSON as JSONConfig.cs does.
public class LevelConfig : LevelConfigBoard
{
	[Header("LevelConfig")]
	public int numberOfRows = 9;
	public int numberOfColumns = 9;
	public int numberOfColours = 5;

	public int offsetX;
	public int offsetY;

	public List<Row> rows = new List<Row>();

	public List<WinTarget> winTargets = new List<WinTarget>();
	public List<ItemKind> followCustom = new List<ItemKind>();

	public List<CandyWeight> ChangelingWeights = new List<CandyWeight>();
	public List<BoosterCount> freeBoosters = new List<BoosterCount>();

	public List<Gate> gate = new List<Gate>();
	public List<Checkpoint> checkpoints = new List<Checkpoint>();

	public float addTimeForEveryMove;
	public float ChocolateSpawnDelay;
	public int defaultBombLife;

	public bool ignoreComboOnMove;
	public bool doNotGenerateNormalCandies;
	public bool disableDynamicBorderGenerators;

	public Test test = new Test();

	[NonSerialized]
	public bool firstCompletion;

	public bool IsChocolateTimer
	{
		// Any positive delay turns the chocolate timer on; zero or a negative value leaves it off.
		get { return ChocolateSpawnDelay > 0; }
	}

	public int MaxSize
	{
		// For a 9 by 7 board this is 9.
		get { return Mathf.Max(numberOfRows, numberOfColumns); }
	}

	// The level's own win condition with its target candies first, then the further targets.
	public List<WinTarget> allWinTargets
	{
		// A new list is built on every read, so adding to it changes neither winTargets nor the
		// level's own condition. The first entry is made from the inherited WinCondition and
		// TargetCandies.
		get
		{
			List<WinTarget> all = new List<WinTarget>();
			all.Add(new WinTarget { WinCondition = WinCondition, TargetCandies = TargetCandies });
			all.AddRange(winTargets);
			return all;
		}
	}

	public CellConfig GetCell(int x, int y)
	{
		// Rows are checked one by one, so a short row or a missing cell gives null rather than an
		// exception.
		if (y < 0 || y >= rows.Count || x < 0 || x >= rows[y].cells.Count)
		{
			return null;
		}
		return rows[y].cells[x];
	}

	public TestCell GetTestCell(int x, int y)
	{
		// The test grid is filled on first use, up to numberOfRows rows each numberOfColumns wide.
		// x and y must lie inside that area.
		while (test.rows.Count < numberOfRows)
		{
			test.rows.Add(new TestRow(test.rows.Count, numberOfColumns));
		}
		return test.rows[y].cells[x];
	}

	public void AddRow(int y, ItemKind? item = null)
	{
		// The new row takes numberOfColumns cells, all set from item when one is given. A test row
		// is added only if a test grid already exists. Test and tutorial rows are added only where
		// y is at most their count, so y may equal the count and add at the end.
		rows.Insert(y, new Row(y, numberOfColumns, item));
		if (test.rows.Count > 0 && y <= test.rows.Count)
		{
			test.rows.Insert(y, new TestRow(y, numberOfColumns));
		}
		foreach (var step in tutorial)
		{
			if (step.rows != null && y <= step.rows.Count)
			{
				step.rows.Insert(y, new TutorialRow(y, numberOfColumns));
			}
		}
		// The count is raised after the lists change, so numberOfRows stays equal to rows.Count
		// when the two agreed before.
		numberOfRows++;
	}

	public void RemoveRow(int y)
	{
		// At least one row is always left.
		if (numberOfRows <= 1)
		{
			return;
		}
		rows.RemoveAt(y);
		// Strict less-than, because removing needs an existing index, whereas inserting may also
		// add at the end.
		if (y < test.rows.Count)
		{
			test.rows.RemoveAt(y);
		}
		foreach (var step in tutorial)
		{
			if (step.rows != null && y < step.rows.Count)
			{
				step.rows.RemoveAt(y);
			}
		}
		numberOfRows--;
	}

	public int GetTotalNoOfJellies()
	{
		// Cells of any of the four jelly levels are counted.
		return CountCells(cell => cell.cellKind == CellKind.Jelly1 || cell.cellKind == CellKind.Jelly2 ||
			cell.cellKind == CellKind.Jelly3 || cell.cellKind == CellKind.Jelly4);
	}

	public int GetTotalNoOfMovingJellies()
	{
		return CountCells(cell => cell.cellKind == CellKind.MovingJelly);
	}

	public int GetTotalNoOfChocolate()
	{
		return CountCells(cell => cell.startItem == ItemKind.Chocolate);
	}

	public int GetTotalNoOfCreme()
	{
		return CountCells(cell => cell.startItem == ItemKind.Creme1 || cell.startItem == ItemKind.Creme2 ||
			cell.startItem == ItemKind.Creme3 || cell.startItem == ItemKind.Creme4);
	}

	public int GetTotalNoOfCakes()
	{
		return CountCells(cell => cell.startItem == ItemKind.Cake);
	}

	public int GetTotalNoOfChangelings()
	{
		return CountCells(cell => cell.changeling);
	}

	// The cells of the board that are in play and match.
	int CountCells(Func<CellConfig, bool> match)
	{
		int count = 0;
		// The loops go by numberOfRows and numberOfColumns, not by the lists. Cells that are
		// missing or not in play are skipped.
		for (int y = 0; y < numberOfRows; y++)
		{
			for (int x = 0; x < numberOfColumns; x++)
			{
				CellConfig cell = GetCell(x, y);
				if (cell != null && cell.isAvalable && match(cell))
				{
					count++;
				}
			}
		}
		return count;
	}

	public void Deserialize(string s)
	{
		DeserializeJson(Boomlagoon.JSON.JsonObject.Parse(s));
	}

	public void DeserializeJson(Boomlagoon.JSON.JsonObject source)
	{
		// A null source changes nothing.
		if (source == null)
		{
			return;
		}

		{
			var jsonObject_0 = source.GetObject("levelParameters");
			if (jsonObject_0 != null)
			{
				// levelParameters is replaced only when the key holds an object; otherwise the
				// current value stays.
				levelParameters = LevelParameters.DeserializeJson(jsonObject_0);
			}
		}
		{
			// The condition is reset to None first, so a missing key, an empty string or a name
			// that fails to parse all leave it None. A failed parse is logged, not thrown.
			WinCondition = global::WinCondition.None;
			try
			{
				var value_1 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("WinCondition"));
				if (value_1 != string.Empty)
				{
					WinCondition = (WinCondition)Enum.Parse(typeof(WinCondition), value_1);
				}
			}

			catch (Exception exception_2)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_2);
			}
		}
		// These ints are assigned from GetLong directly, with no check that would keep the earlier
		// value.
		TargetScore = (int)source.GetLong("TargetScore");
		MoveLimit = (int)source.GetLong("MoveLimit");
		TimeLimit = (int)source.GetLong("TimeLimit");
		{
			// Same pattern as WinCondition: reset to None, then parsed if a non-empty name is
			// present.
			backgroundKind = BackgroundKind.None;
			try
			{
				var value_3 = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("backgroundKind"));
				if (value_3 != string.Empty)
				{
					backgroundKind = (BackgroundKind)Enum.Parse(typeof(BackgroundKind), value_3);
				}
			}

			catch (Exception exception_4)
			{
				UnityEngine.Debug.LogError("Enum parse error " + exception_4);
			}
		}
		{
			// A NaN result leaves the current value as it was, so defaults survive.
			var tempNumber_5 = (float)source.GetNumber("secondStarKoef");
			if (!float.IsNaN(tempNumber_5))
			{
				secondStarKoef = tempNumber_5;
			}
		}
		{
			var tempNumber_6 = (float)source.GetNumber("thirdStarKoef");
			if (!float.IsNaN(tempNumber_6))
			{
				thirdStarKoef = tempNumber_6;
			}
		}
		{
			var jsonArray_7 = source.GetArray("TargetCandies");
			if (jsonArray_7 != null)
			{
				// Each list is replaced by a new one only when its array is present; if the array
				// is missing, the existing list stays.
				TargetCandies = new List<ItemCount>();
				foreach (var jsonValue_8 in jsonArray_7)
				{
					TargetCandies.Add(ItemCount.DeserializeJson(jsonValue_8.Obj));
				}
			}
		}
		{
			var jsonArray_9 = source.GetArray("ItemGenerator");
			if (jsonArray_9 != null)
			{
				ItemGenerator = new List<ItemGeneratorConfig>();
				foreach (var jsonValue_10 in jsonArray_9)
				{
					ItemGenerator.Add(ItemGeneratorConfig.DeserializeJson(jsonValue_10.Obj));
				}
			}
		}
		tutorialRandomSeed = (int)source.GetLong("tutorialRandomSeed");
		{
			var jsonArray_11 = source.GetArray("tutorial");
			if (jsonArray_11 != null)
			{
				tutorial = new List<TutorialStep>();
				foreach (var jsonValue_12 in jsonArray_11)
				{
					tutorial.Add(TutorialStep.DeserializeJson(jsonValue_12.Obj));
				}
			}
		}
		// The size is read after the tutorial and before the rows, and is taken as written; no
		// check compares it with the number of rows read.
		numberOfRows = (int)source.GetLong("numberOfRows");
		numberOfColumns = (int)source.GetLong("numberOfColumns");
		numberOfColours = (int)source.GetLong("numberOfColours");
		offsetX = (int)source.GetLong("offsetX");
		offsetY = (int)source.GetLong("offsetY");
		{
			var jsonArray_13 = source.GetArray("rows");
			if (jsonArray_13 != null)
			{
				rows = new List<Row>();
				foreach (var jsonValue_14 in jsonArray_13)
				{
					rows.Add(Row.DeserializeJson(jsonValue_14.Obj));
				}
			}
		}
		{
			var jsonArray_15 = source.GetArray("winTargets");
			if (jsonArray_15 != null)
			{
				winTargets = new List<WinTarget>();
				foreach (var jsonValue_16 in jsonArray_15)
				{
					winTargets.Add(WinTarget.DeserializeJson(jsonValue_16.Obj));
				}
			}
		}
		{
			var jsonArray_17 = source.GetArray("followCustom");
			if (jsonArray_17 != null)
			{
				followCustom = new List<ItemKind>();
				foreach (var jsonValue_18 in jsonArray_17)
				{
					try
					{
						// A bad name is logged and skipped, and the entries after it are still
						// read.
						followCustom.Add((ItemKind)Enum.Parse(typeof(ItemKind), Utils.DecodeEncodedNonAsciiCharacters(jsonValue_18.Str)));
					}

					catch (Exception exception_19)
					{
						UnityEngine.Debug.LogError("Enum parse error " + exception_19);
					}
				}
			}
		}
		{
			var jsonArray_20 = source.GetArray("ChangelingWeights");
			if (jsonArray_20 != null)
			{
				ChangelingWeights = new List<CandyWeight>();
				foreach (var jsonValue_21 in jsonArray_20)
				{
					ChangelingWeights.Add(CandyWeight.DeserializeJson(jsonValue_21.Obj));
				}
			}
		}
		{
			var jsonArray_22 = source.GetArray("freeBoosters");
			if (jsonArray_22 != null)
			{
				freeBoosters = new List<BoosterCount>();
				foreach (var jsonValue_23 in jsonArray_22)
				{
					freeBoosters.Add(BoosterCount.DeserializeJson(jsonValue_23.Obj));
				}
			}
		}
		{
			var jsonArray_24 = source.GetArray("gate");
			if (jsonArray_24 != null)
			{
				gate = new List<Gate>();
				foreach (var jsonValue_25 in jsonArray_24)
				{
					gate.Add(Gate.DeserializeJson(jsonValue_25.Obj));
				}
			}
		}
		{
			var jsonArray_26 = source.GetArray("checkpoints");
			if (jsonArray_26 != null)
			{
				checkpoints = new List<Checkpoint>();
				foreach (var jsonValue_27 in jsonArray_26)
				{
					checkpoints.Add(Checkpoint.DeserializeJson(jsonValue_27.Obj));
				}
			}
		}
		{
			var tempNumber_28 = (float)source.GetNumber("addTimeForEveryMove");
			if (!float.IsNaN(tempNumber_28))
			{
				addTimeForEveryMove = tempNumber_28;
			}
		}
		{
			var tempNumber_29 = (float)source.GetNumber("ChocolateSpawnDelay");
			if (!float.IsNaN(tempNumber_29))
			{
				ChocolateSpawnDelay = tempNumber_29;
			}
		}
		defaultBombLife = (int)source.GetLong("defaultBombLife");
		// Flags are assigned straight from GetBoolean.
		ignoreComboOnMove = source.GetBoolean("ignoreComboOnMove");
		doNotGenerateNormalCandies = source.GetBoolean("doNotGenerateNormalCandies");
		disableDynamicBorderGenerators = source.GetBoolean("disableDynamicBorderGenerators");
		{
			var jsonObject_30 = source.GetObject("test");
			if (jsonObject_30 != null)
			{
				// The test grid is replaced only when an object is present.
				test = Test.DeserializeJson(jsonObject_30);
			}
		}
	}

	public string Serialize()
	{
		// Turns the JSON object from SerializeJson into a string that Deserialize can read back.
		return SerializeJson().ToString();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson()
	{
		var result = new Boomlagoon.JSON.JsonObject();
		// Fields are written only when they hold a non-default value, which keeps the JSON small.
		if (levelParameters != null)
		{
			result.Add("levelParameters", levelParameters.SerializeJson());
		}

		// Enums are compared with 0, so the enum member whose value is 0 is never written; other
		// names are written after encoding their non-ASCII characters.
		if (WinCondition != 0)
		{
			result.Add("WinCondition", Utils.EncodeNonAsciiCharacters(WinCondition.ToString()));
		}

		if (TargetScore != 0)
		{
			result.Add("TargetScore", TargetScore);
		}

		if (MoveLimit != 0)
		{
			result.Add("MoveLimit", MoveLimit);
		}

		if (TimeLimit != 0)
		{
			result.Add("TimeLimit", TimeLimit);
		}

		if (backgroundKind != 0)
		{
			result.Add("backgroundKind", Utils.EncodeNonAsciiCharacters(backgroundKind.ToString()));
		}

		if (secondStarKoef != 0)
		{
			result.Add("secondStarKoef", secondStarKoef);
		}

		if (thirdStarKoef != 0)
		{
			result.Add("thirdStarKoef", thirdStarKoef);
		}

		if (TargetCandies != null)
		{
			var jsonArray_0 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_1 in TargetCandies)
			{
				// Lists are written whenever they are not null, even when empty, and each null
				// element becomes a JSON null.
				jsonArray_0.Add(element_1 != null ? element_1.SerializeJson() : null);
			}
			result.Add("TargetCandies", jsonArray_0);
		}

		if (ItemGenerator != null)
		{
			var jsonArray_2 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_3 in ItemGenerator)
			{
				jsonArray_2.Add(element_3 != null ? element_3.SerializeJson() : null);
			}
			result.Add("ItemGenerator", jsonArray_2);
		}

		if (tutorialRandomSeed != 0)
		{
			result.Add("tutorialRandomSeed", tutorialRandomSeed);
		}

		if (tutorial != null)
		{
			var jsonArray_4 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_5 in tutorial)
			{
				jsonArray_4.Add(element_5 != null ? element_5.SerializeJson() : null);
			}
			result.Add("tutorial", jsonArray_4);
		}

		if (numberOfRows != 0)
		{
			result.Add("numberOfRows", numberOfRows);
		}

		if (numberOfColumns != 0)
		{
			result.Add("numberOfColumns", numberOfColumns);
		}

		if (numberOfColours != 0)
		{
			result.Add("numberOfColours", numberOfColours);
		}

		if (offsetX != 0)
		{
			result.Add("offsetX", offsetX);
		}

		if (offsetY != 0)
		{
			result.Add("offsetY", offsetY);
		}

		if (rows != null)
		{
			var jsonArray_6 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_7 in rows)
			{
				jsonArray_6.Add(element_7 != null ? element_7.SerializeJson() : null);
			}
			result.Add("rows", jsonArray_6);
		}

		if (winTargets != null)
		{
			var jsonArray_8 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_9 in winTargets)
			{
				jsonArray_8.Add(element_9 != null ? element_9.SerializeJson() : null);
			}
			result.Add("winTargets", jsonArray_8);
		}

		if (followCustom != null)
		{
			var jsonArray_10 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_11 in followCustom)
			{
				// Item kinds are stored by name, matching the Enum.Parse used when reading them
				// back.
				jsonArray_10.Add(Utils.EncodeNonAsciiCharacters(element_11.ToString()));
			}
			result.Add("followCustom", jsonArray_10);
		}

		if (ChangelingWeights != null)
		{
			var jsonArray_12 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_13 in ChangelingWeights)
			{
				jsonArray_12.Add(element_13 != null ? element_13.SerializeJson() : null);
			}
			result.Add("ChangelingWeights", jsonArray_12);
		}

		if (freeBoosters != null)
		{
			var jsonArray_14 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_15 in freeBoosters)
			{
				jsonArray_14.Add(element_15 != null ? element_15.SerializeJson() : null);
			}
			result.Add("freeBoosters", jsonArray_14);
		}

		if (gate != null)
		{
			var jsonArray_16 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_17 in gate)
			{
				jsonArray_16.Add(element_17 != null ? element_17.SerializeJson() : null);
			}
			result.Add("gate", jsonArray_16);
		}

		if (checkpoints != null)
		{
			var jsonArray_18 = new Boomlagoon.JSON.JSONArray();
			foreach (var element_19 in checkpoints)
			{
				jsonArray_18.Add(element_19 != null ? element_19.SerializeJson() : null);
			}
			result.Add("checkpoints", jsonArray_18);
		}

		if (addTimeForEveryMove != 0)
		{
			result.Add("addTimeForEveryMove", addTimeForEveryMove);
		}

		if (ChocolateSpawnDelay != 0)
		{
			result.Add("ChocolateSpawnDelay", ChocolateSpawnDelay);
		}

		if (defaultBombLife != 0)
		{
			result.Add("defaultBombLife", defaultBombLife);
		}

		// Flags are written only when true; a missing flag reads back as whatever GetBoolean gives
		// for an absent key.
		if (ignoreComboOnMove)
		{
			result.Add("ignoreComboOnMove", ignoreComboOnMove);
		}

		if (doNotGenerateNormalCandies)
		{
			result.Add("doNotGenerateNormalCandies", doNotGenerateNormalCandies);
		}

		if (disableDynamicBorderGenerators)
		{
			result.Add("disableDynamicBorderGenerators", disableDynamicBorderGenerators);
		}

		if (test != null)
		{
			// The test grid is always written once it exists, even with no rows.
			result.Add("test", test.SerializeJson());
		}

		return result;
	}
}
