using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the shipped levels of the first campaign through the host. Level 1 starts from fixed candies:
// row 1 (Y Y _) and the Y above its gap, a column of four G, a column of five R and an L of Y wait for their swaps;
// level 2 has a striped R, a wrapped (Fantik) V and a Mega among its fixed candies.
public class BoardTests
{
	// Starts a level from a clean save as the player would (its mission popup closed by Play), the random numbers seeded.
	internal static void PlayLevel(int number)
	{
		// The save and the progress held in memory are both dropped, so nothing from an earlier
		// test carries into the level.
		PlayerPrefs.DeleteAll();
		The.progress = null;
		Host.Start("--level", number.ToString());
		Host.RunUntil(() => Object.FindObjectOfType<MissionPopup>() != null, 300);
		Host.Run("click playButton");
		// The seed is set after Play, so the candies that drop in during the test are the same on
		// each run.
		Random.InitState(1);
	}

	internal static CandyObject CandyAt(int column, int row)
	{
		return The.gameLogic.GetCell(column, row).candy;
	}

	[Fact]
	public void LineOfThreeIsClearedCandiesFallNewOnesComeInAndScoreRises()
	{
		PlayLevel(1);
		// (4,0) is the Y above the gap at (4,1). Dragging it down completes Y Y Y on row 1,
		// columns 2 to 4.
		CandyObject[] line = { CandyAt(2, 1), CandyAt(3, 1), CandyAt(4, 0) };
		CandyObject above = CandyAt(2, 0);
		Assert.Equal(0, (int)The.gameLogic.score);

		Host.Run("drag 4 0 4 1");

		// The references stay set after the clear. Only == null, through UnityEngine.Object's
		// equality, counts a destroyed candy as gone, which Assert.Null would not.
		Assert.All(line, candy => Assert.True(candy == null));
		Assert.Same(above, CandyAt(2, 1));
		Assert.All(The.gameLogic.cells.Cast<Cell>(), cell => Assert.NotNull(cell.candy));
		// The score is a lower bound, since candies falling in may match again.
		Assert.True((int)The.gameLogic.score >= ScoresSetup.normalCandyKill);
		Assert.Equal(19, The.gameLogic.LeftMoves);
	}

	[Fact]
	public void SwapThatMatchesNothingIsUndone()
	{
		PlayLevel(1);
		CandyObject left = CandyAt(0, 0);
		CandyObject right = CandyAt(1, 0);

		Host.Run("drag 0 0 1 0");

		Assert.Same(left, CandyAt(0, 0));
		Assert.Same(right, CandyAt(1, 0));
		// The candy back at its cell's position shows that the swap-back has finished. 20 moves
		// means the undone swap used none.
		Assert.Equal(left.Cell.localPosition, left.transform.localPosition);
		Assert.Equal(20, The.gameLogic.LeftMoves);
	}

	// The special candy is made where the moved candy lands, and falls into the gap of its line.
	[Theory]
	[InlineData("drag 1 5 2 5", 2, 6, ItemKind.LineVertical)]
	[InlineData("drag 1 2 0 2", 0, 4, ItemKind.Mega)]
	[InlineData("drag 3 2 4 2", 4, 4, ItemKind.Fantik)]
	public void LongerLinesAndCrossingLinesMakeSpecialCandies(string swap, int column, int row, ItemKind made)
	{
		PlayLevel(1);

		// A candy lands at (2,5) and falls to (2,6), at (0,2) and falls to (0,4), or at (4,2) and
		// falls to (4,4).
		Host.Run(swap);

		Assert.Equal(made, CandyAt(column, row).GetPreciseKind());
	}

	// Fired, a striped candy clears its row, a wrapped one the cells around it, a Mega every candy of the colour it is swapped with.
	[Theory]
	[InlineData("drag 1 2 1 1", "0,1 1,2 2,1 3,1 4,1 5,1 6,1")]
	[InlineData("drag 3 5 3 4", "3,3 4,3 5,3 3,4 4,4 5,4 3,5 4,5 5,5")]
	[InlineData("drag 5 0 6 0", "5,0 4,0 6,0 0,1 2,1 1,2 2,2 6,2 5,3 3,4 6,4 5,5 2,6 6,6")]
	public void FiredSpecialCandiesClearWhatTheyReach(string swap, string cleared)
	{
		PlayLevel(2);
		// The candies are read before the swap, because new candies fill those cells afterwards.
		List<CandyObject> candies = cleared.Split(' ').Select(cell => cell.Split(',')).Select(xy => CandyAt(int.Parse(xy[0]), int.Parse(xy[1]))).ToList();

		Host.Run(swap);

		Assert.All(candies, candy => Assert.True(candy == null));
	}
}
