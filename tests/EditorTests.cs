/*
 * Tests of the level editor, each driven through the static Editor helper. Open clears the stored
 * levels, starts the host with the given arguments, enters the editor scene and presses Create.
 * Click and Cell then turn a button label or a board cell into a "gui x y" host command. Tests
 * check the returned LevelConfig, The.editorGui.level, GUI.drawn and the logged exceptions. Open
 * has to come first in every test, because Create after the cleared folder is what yields the
 * Level1 that later loads and saves rely on.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EditorTests
{
	[Fact]
	public void CellsArePaintedWithTheBrushes()
	{
		// The returned object is the one the editor writes into, so later assertions read brush
		// results straight from it.
		LevelConfig level = Editor.Open();

		Editor.Click("Chocolate");
		Editor.Cell(2, 3);
		Editor.Click("Normal");
		// An item brush followed by a colour brush gives the cell at 4,0 both values, item Normal
		// and colour Red1, as the asserts below check.
		Editor.Click("NormalRed1");
		Editor.Cell(4, 0);
		Editor.Click("jelly2");
		Editor.Cell(5, 5);
		Editor.Cell(6, 6);
		// The right click on a cell already painted jelly2 puts it back to CellKind.Normal.
		Editor.Cell(6, 6, true);
		Editor.Click("cage");
		Editor.Cell(1, 1);
		Editor.Click("notAvailable");
		Editor.Cell(0, 8);

		Assert.Equal(ItemKind.Chocolate, level.GetCell(2, 3).startItem);
		Assert.Equal(ItemKind.Normal, level.GetCell(4, 0).startItem);
		Assert.Equal(ColorKind.Red1, level.GetCell(4, 0).startColor);
		Assert.Equal(CellKind.Jelly2, level.GetCell(5, 5).cellKind);
		Assert.Equal(CellKind.Normal, level.GetCell(6, 6).cellKind);
		Assert.True(level.GetCell(1, 1).cage);
		Assert.False(level.GetCell(0, 8).isAvalable);
		// At joins the texts drawn at the cell's exact corner, in drawing order: the background
		// "cell" first, then the item.
		Assert.Equal("cell+Chocolate", Editor.At(2, 3));
		Assert.Equal("jelly2+Normal", Editor.At(5, 5));
	}

	[Fact]
	public void RowsAndColumnsAreAddedAndRemoved()
	{
		LevelConfig level = Editor.Open();
		Editor.Click("Chocolate");
		Editor.Cell(3, 4);

		Editor.Click("Row+");
		Editor.Click("Col+");
		Editor.Click("Col+");
		Editor.Click("Col-");
		// Row+ takes the 9 rows to 10; Col+ twice and Col- once also end at 10.
		Assert.Equal(10, level.numberOfRows);
		Assert.Equal(10, level.numberOfColumns);
		Assert.True(level.rows.Count == 10 && level.rows.All(row => row.cells.Count == 10));

		// In the Shift mode each row has its x (remove) and + (insert before), each column too, under the board.
		Editor.Click("Shift");
		// x = 10*70+5 = 705, just right of the ten columns. y = 72+70+17+5 = 164, 22 pixels into
		// row 1. That control removes a row above row 4, so Chocolate moves from 3,4 to 3,3.
		Host.Run("gui " + (10 * 70 + 5) + " " + (Editor.Header + 70 + 17 + 5));
		Assert.Equal(9, level.numberOfRows);
		Assert.Equal(ItemKind.Chocolate, level.GetCell(3, 3).startItem);
		// x = 3*70-17+5 = 198, 12 pixels left of column 3. y = 72+9*70+5 = 707, just under the 9
		// remaining rows. That control inserts a column before column 3, so Chocolate moves from x
		// 3 to x 4.
		Host.Run("gui " + (3 * 70 - 17 + 5) + " " + (Editor.Header + 9 * 70 + 5));
		Assert.Equal(11, level.numberOfColumns);
		Assert.Equal(ItemKind.Chocolate, level.GetCell(4, 3).startItem);
		Assert.True(level.rows.All(row => row.cells.Count == 11));

		Editor.Click("Row-");
		Assert.Equal(8, level.numberOfRows);
		Assert.Equal(8, level.rows.Count);
	}

	[Fact]
	public void LevelIsSavedAndLoadedBackAsItWas()
	{
		LevelConfig level = Editor.Open();
		Editor.Click("Creme2");
		Editor.Cell(0, 0);
		Editor.Click("jelly3");
		Editor.Cell(8, 8);
		Editor.Click("Row-");
		// Waiting lets the editor's save delay pass, so the copy of Level1 in storage holds these
		// edits before the level is left.
		Host.Run("wait 60");
		string saved = level.Serialize();

		// Create swaps in a new level named Level2, so the Level1 loaded next is read back from
		// storage, not the same object.
		Editor.Click("Create");
		Assert.Equal("Level2", The.editorGui.level.name);
		Editor.Click("Load");
		Editor.Click("Level1");

		LevelConfig loaded = (LevelConfig)The.editorGui.level;
		Assert.Equal("Level1", loaded.name);
		Assert.Equal(saved, loaded.Serialize());
		Assert.Equal(ItemKind.Creme2, loaded.GetCell(0, 0).startItem);
	}

	[Fact]
	public void PlayStartsTheGameWithACopyOfTheLevel()
	{
		LevelConfig level = Editor.Open();
		Editor.Click("Chocolate");
		Editor.Cell(2, 2);

		Editor.Click("Play");

		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		Assert.Equal(GameKind.Editor, The.gameKind);
		// Play hands the game a separate LevelConfig with the same cells, while Edit returns the
		// editor's own object.
		Assert.NotSame(level, The.level);
		Assert.Equal(ItemKind.Chocolate, The.level.GetCell(2, 2).startItem);

		Editor.Click("Edit");
		Assert.Equal("Editor", SceneManager.GetActiveScene().name);
		Assert.Same(level, The.editorGui.level);
	}

	[Fact]
	public void PublishPostsTheLevelToTheServer()
	{
		LevelConfig level = Editor.Open();
		Editor.Click("Chocolate");
		Editor.Cell(1, 1);

		Editor.Click("Publish");
		// This polls with a limit of 10. The assertion after it repeats the check, so a timeout
		// fails with the drawn text in the message.
		Host.RunUntil(() => Editor.Shown().Contains("Published Level1"), 10);

		Assert.Contains("Published Level1", Editor.Shown());
		// The last publishLevel request is JSON whose data field must equal the editor's
		// serialized level.
		Boomlagoon.JSON.JsonObject request = Boomlagoon.JSON.JsonObject.Parse(GameServer.Received().Last(r => r.url == "publishLevel").body);
		Assert.Equal("Level1", request.GetString("name"));
		Assert.Equal(level.Serialize(), request.GetString("data"));
	}

	[Fact]
	public void ShippedLevelIsLoadedAndItsEditsKeptHere()
	{
		Editor.Open();
		Editor.Click("Load");
		Editor.Click("TestSwap");
		LevelConfig level = (LevelConfig)The.editorGui.level;
		// The shipped TestSwap level carries exactly one test move.
		Assert.Single(level.test.moves);

		Editor.Click("Chocolate");
		Editor.Cell(0, 0);
		// Loading TestSwap again after an edit still shows the Chocolate, so the edited copy is
		// kept locally; only Level1 and TestSwap are listed.
		Editor.Click("Load");
		Editor.Click("TestSwap");

		Assert.Equal(ItemKind.Chocolate, ((LevelConfig)The.editorGui.level).GetCell(0, 0).startItem);
		Assert.Equal(new[] { "Level1", "TestSwap" }, ServerLevels.GetLevelNames());
	}

	[Fact]
	public void LevelLetGoAtOnceAfterAnEditKeepsItInItsSavedCopy()
	{
		Editor.Open();
		Editor.Click("Teleport");
		// Two teleports a frame apart: the first is saved at once, the second waits for the save delay; Create comes before it.
		foreach (int column in new[] { 3, 4 })
		{
			// GUI.Click is called directly with one frame between the clicks, so the two teleports
			// land in separate frames. 35 is half a cell, giving the centres of cells 3,0 and 4,0.
			GUI.Click(new Vector2(column * 70 + 35, Editor.Header + 35));
			PlayerLoop.Run(1);
		}
		Editor.Click("Create");

		Assert.Equal("Level2", The.editorGui.level.name);
		// The second teleport, still pending when Create switched levels, is found in the stored
		// Level1.
		Assert.True(ServerLevels.Load("Level1").GetCell(4, 0).TeleportEnabled());
	}

	[Fact]
	public void TeleportRightClickedWhereThereIsNoneStaysOff()
	{
		LevelConfig level = Editor.Open();
		Editor.Click("Teleport");

		// A right click on a cell with no teleport must log no exception and leave teleport null.
		Assert.Empty(Editor.Thrown(() => Editor.Cell(2, 0, true)));
		Assert.Null(level.GetCell(2, 0).teleport);
	}

	[Fact]
	public void TutorialCellsAreShownWithNoStepOrTheSelectedOneRemoved()
	{
		LevelConfig level = Editor.Open("admin");
		Editor.Click("Tutorial");

		// This runs "All visible" while there are no steps, then adds two steps, selects and
		// removes step 2, and runs "All invisible" with no step selected. None of this may log an
		// exception.
		Assert.Empty(Editor.Thrown(() =>
		{
			Editor.Click("All visible");
			Editor.Click("+");
			Editor.Click("+");
			Editor.Click("2");
			Editor.Click("-");
			Editor.Click("All invisible");
		}));
		Editor.Click("1");
		Editor.Click("All invisible");
		// One step is left, and "All invisible" with step 1 selected hides every cell of it.
		Assert.Single(level.tutorial);
		Assert.All(level.tutorial[0].rows.SelectMany(row => row.cells), cell => Assert.False(cell.isVisible));
	}

	[Fact]
	public void LevelTestWaitsAfterEachOfItsMoves()
	{
		// The "--test" argument makes Play run the level's test through a TestRunner.
		Editor.Open("", "--test");
		Editor.Click("Load");
		Editor.Click("TestSwap");
		// A wait of 1 s after its move, then a second move with a wait of 10 s.
		LevelConfig level = (LevelConfig)The.editorGui.level;
		level.test.moves[0].waitAfter = 1;
		level.test.moves.Add(new TestMove { combo1 = level.test.moves[0].combo1, combo2 = level.test.moves[0].combo2, waitAfter = 10 });
		float started = Time.time;
		Editor.Click("Play");
		Host.RunUntil(() => Object.FindObjectOfType<TestRunner>() is TestRunner runner && runner.Finished, 3000);

		Assert.True(Object.FindObjectOfType<TestRunner>().Finished);
		// The two waits add up to 1 + 10 = 11 s, so the run must take longer than that.
		Assert.True(Time.time - started > 11, "finished after " + (Time.time - started) + " s");
	}
}

// The player at the level editor: clicks on what the GUI drew, and on the board's cells.
static class Editor
{
	// Where the board starts under the editor's header (cells are 70 x 70).
	public const int Header = 72;

	// The Editor scene with a new level of 9 x 9 made with Create; no level is kept from before.
	public static LevelConfig Open(string mode = "", params string[] args)
	{
		// Removing the levels folder means no level from an earlier test can be loaded, and Create
		// starts naming again.
		string folder = Path.Combine(Application.persistentDataPath, ServerLevels.LevelsFolder);
		if (Directory.Exists(folder))
		{
			Directory.Delete(folder, true);
		}
		Host.Start(args);
		Host.Run("editor " + mode);
		Click("Create");
		return (LevelConfig)The.editorGui.level;
	}

	public static void Click(string text)
	{
		// This matches either bracketed form of the label and takes the most recent one drawn;
		// LINQ's Last throws if none matches.
		GUI.Drawn drawn = GUI.drawn.Last(d => d.text == "[" + text + "]" || d.text == "[*" + text + "]");
		// The centre is truncated to whole pixels for the host command.
		Host.Run("gui " + (int)drawn.rect.center.x + " " + (int)drawn.rect.center.y);
	}

	public static void Cell(int column, int row, bool right = false)
	{
		// The cell centre is column*70+35 by Header+row*70+35, so cell 2,3 is clicked at 175, 317;
		// right appends " right".
		Host.Run("gui " + (column * 70 + 35) + " " + (Header + row * 70 + 35) + (right ? " right" : ""));
	}

	// What is drawn on the board's cell, one picture over the other.
	public static string At(int column, int row)
	{
		// Only drawings whose top-left corner is exactly the cell's corner count.
		return string.Join("+", GUI.drawn.Where(d => d.rect.x == column * 70 && d.rect.y == Header + row * 70).Select(d => d.text));
	}

	public static string Shown()
	{
		// Every drawn element's ToString goes on its own line, for Contains checks on messages.
		return string.Join("\n", GUI.drawn.Select(d => d.ToString()));
	}

	// The exceptions logged while act ran.
	public static List<string> Thrown(System.Action act)
	{
		List<string> thrown = new List<string>();
		// Only messages of type Exception are collected; the handler is removed once act returns.
		Application.LogCallback log = (condition, stackTrace, type) => { if (type == LogType.Exception) thrown.Add(condition); };
		Application.logMessageReceived += log;
		act();
		Application.logMessageReceived -= log;
		return thrown;
	}
}
