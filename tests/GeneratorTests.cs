/*
 * Tests of the editor's level generator and of the level test runner. The first test generates a
 * level in three steps and checks its cells. HasLine, Neighbours and Swapped then show that no
 * line of three exists yet, but one adjacent swap makes one. It plays the level and undoes the
 * steps. RunTest loads the shipped TestSwap with the test flag, optionally alters it, plays it,
 * and returns what the TestRunner printed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GeneratorTests
{
	[Fact]
	public void GeneratedLevelIsOneMoveFromALineAndPlays()
	{
		LevelConfig level = Editor.Open("admin");
		Editor.Click("Generator");
		Editor.Click("CreateReverse");
		Editor.Click("ReverseMove");
		// Each of the three generator steps is undone by one Undo further on, which brings every
		// cell back to Normal.
		Editor.Click("ReplaceRandomsWithColors");

		// Dummies all over but three candies of one colour, that a swap puts in a line: the level's one move.
		List<CellConfig> cells = level.rows.SelectMany(row => row.cells).ToList();
		List<CellConfig> candies = cells.Where(cell => cell.startItem == ItemKind.Normal).ToList();
		Assert.Equal(cells.Count - 3, cells.Count(cell => cell.startItem == ItemKind.Dummy));
		Assert.Equal(3, candies.Count);
		Assert.Single(candies.Select(cell => cell.startColor).Distinct());
		Assert.NotEqual(ColorKind.None, candies[0].startColor);
		Assert.Equal(1, (int)level.MoveLimit);
		Assert.Equal(WinCondition.DestroyTargetItems, level.WinCondition);
		Assert.False(HasLine(level));
		// Some adjacent swap, tried and reverted by Swapped, makes a line.
		Assert.Contains(Neighbours(level), swap => Swapped(level, swap, () => HasLine(level)));

		Editor.Click("Play");
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
		// The game receives the cells in the same order, with the same item and colour for each.
		Assert.Equal(cells.Select(cell => cell.startItem + " " + cell.startColor), The.level.rows.SelectMany(row => row.cells).Select(cell => cell.startItem + " " + cell.startColor));

		Editor.Click("Edit");
		Editor.Click("Undo");
		Editor.Click("Undo");
		Editor.Click("Undo");
		Assert.All(level.rows.SelectMany(row => row.cells), cell => Assert.Equal(ItemKind.Normal, cell.startItem));
	}

	[Fact]
	public void LevelTestPlaysItsMovesAndPasses()
	{
		Assert.Contains("TEST PASSED", RunTest(null));
	}

	[Fact]
	public void LevelTestWithAWrongExpectationFails()
	{
		// Expecting cell 4,4 to be Killed makes exactly one check fail, and the output names that
		// cell.
		string results = RunTest(level => level.GetTestCell(4, 4).result = TestCellResult.Killed);

		Assert.Contains("TEST FAILED (1)", results);
		Assert.Contains("Killed (4x4)", results);
	}

	// The shipped level with a test, played from the editor with the test flag set; what the test runner printed.
	static string RunTest(System.Action<LevelConfig> change)
	{
		Editor.Open("", "--test");
		Editor.Click("Load");
		Editor.Click("TestSwap");
		change?.Invoke((LevelConfig)The.editorGui.level);
		Editor.Click("Play");
		// The runner is polled with a limit of 3000 until it reports Finished.
		Host.RunUntil(() => Object.FindObjectOfType<TestRunner>() is TestRunner runner && runner.Finished, 3000);
		return Object.FindObjectOfType<TestRunner>().Results;
	}

	static bool HasLine(LevelConfig level)
	{
		for (int y = 0; y < level.numberOfRows; y++)
		{
			for (int x = 0; x < level.numberOfColumns; x++)
			{
				// Each cell is tried as the start of a run to the right and of a run downward.
				if (Same(level, x, y, 1, 0) || Same(level, x, y, 0, 1))
				{
					return true;
				}
			}
		}
		return false;
	}

	// Three coloured candies of one colour from x, y on in the direction dx, dy.
	static bool Same(LevelConfig level, int x, int y, int dx, int dy)
	{
		CellConfig first = level.GetCell(x, y);
		// GetCell returns null past the board's edge, so a run running off it fails. The first
		// cell, at i = 0, must itself be a Normal candy.
		return Enumerable.Range(0, 3).Select(i => level.GetCell(x + dx * i, y + dy * i))
			.All(cell => cell != null && cell.startItem == ItemKind.Normal && cell.startColor == first.startColor);
	}

	static IEnumerable<(CellConfig, CellConfig)> Neighbours(LevelConfig level)
	{
		for (int y = 0; y < level.numberOfRows; y++)
		{
			for (int x = 0; x < level.numberOfColumns; x++)
			{
				// Only the right and lower neighbours are yielded, so each adjacent pair comes up
				// once.
				if (level.GetCell(x + 1, y) != null) yield return (level.GetCell(x, y), level.GetCell(x + 1, y));
				if (level.GetCell(x, y + 1) != null) yield return (level.GetCell(x, y), level.GetCell(x, y + 1));
			}
		}
	}

	static bool Swapped(LevelConfig level, (CellConfig a, CellConfig b) swap, System.Func<bool> check)
	{
		(swap.a.startItem, swap.b.startItem, swap.a.startColor, swap.b.startColor) = (swap.b.startItem, swap.a.startItem, swap.b.startColor, swap.a.startColor);
		bool result = check();
		(swap.a.startItem, swap.b.startItem, swap.a.startColor, swap.b.startColor) = (swap.b.startItem, swap.a.startItem, swap.b.startColor, swap.a.startColor);
		return result;
	}
}
