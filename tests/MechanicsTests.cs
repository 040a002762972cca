using System.Linq;
using UnityEngine;
using Xunit;

// Plays the second campaign's levels, one a mechanic, through the host. Each starts from fixed candies:
// "drag 4 2 4 3" makes a line of three in row 3 (columns 2-4), "drag 2 4 2 5" one in row 5 (columns 0-2),
// and the mechanic of the level stands in or beside the first line.
public class MechanicsTests
{
	const string LineInRow3 = "drag 4 2 4 3";
	const string LineInRow5 = "drag 2 4 2 5";

	static void PlayLevel(int number, int seed = 1)
	{
		PlayerPrefs.DeleteAll();
		The.progress = null;
		Host.Start("--level", number + " SecondCampaign");
		Host.RunUntil(() => Object.FindObjectOfType<MissionPopup>() != null, 300);
		Host.Run("click playButton");
		// The seed is set after the play button, so every random step from the first move on
		// repeats.
		Random.InitState(seed);
	}

	static Cell CellAt(int column, int row)
	{
		return The.gameLogic.GetCell(column, row);
	}

	static ItemKind KindAt(int column, int row)
	{
		CandyObject candy = CellAt(column, row).candy;
		// An empty cell reads as ItemKind.None, not as a missing candy.
		return candy == null ? ItemKind.None : candy.GetKind();
	}

	// The text of the target panel's counter.
	static string Count()
	{
		return Object.FindObjectsOfType<UILabel>().First(label => label.name == "count" && label.gameObject.activeInHierarchy).text;
	}

	static void AssertWon()
	{
		// This waits up to 1800 frames for the win popup, as cascades and animations can take a
		// while.
		Host.RunUntil(() => Object.FindObjectOfType<WinLevelPopup>() != null, 1800);
		Assert.NotNull(Object.FindObjectOfType<WinLevelPopup>());
	}

	[Fact]
	public void MatchOverJellyTakesOneLayerOff()
	{
		PlayLevel(1);
		Assert.Equal("3", Count());

		Host.Run(LineInRow3);

		// Cells 2 and 4 lose their single jelly. Cell 3 keeps a layer, so the count falls from 3
		// to 1.
		Assert.Null(CellAt(2, 3).content);
		Assert.Null(CellAt(4, 3).content);
		Assert.IsType<Jelly>(CellAt(3, 3).content);
		Assert.Equal(1, The.gameLogic.TotalNoOfJellies);
		Assert.Equal("1", Count());
	}

	[Fact]
	public void MovingJellyMovesToACandyBesideItAfterAMove()
	{
		PlayLevel(2);
		MovingJelly jelly = CellAt(3, 3).movingJelly;

		Host.Run(LineInRow5);

		Assert.Null(CellAt(3, 3).movingJelly);
		Assert.Single(The.gameLogic.cells.Cast<Cell>(), cell => cell.movingJelly == jelly);
		// A Manhattan distance of 1 means the jelly moved to a direct neighbour of (3, 3).
		Assert.Equal(1, Mathf.Abs(jelly.cell.column - 3) + Mathf.Abs(jelly.cell.row - 3));
		Assert.Same(jelly.gameObject, jelly.cell.movingJelly.gameObject);
		Assert.Equal(jelly.cell.localPosition, jelly.transform.localPosition);
	}

	[Fact]
	public void MovingJellyGoesWithTheCandyUnderItAndTheLastWinsTheLevel()
	{
		PlayLevel(2);
		// The cell under the moving jelly cannot be moved by the player.
		Assert.False(CellAt(3, 3).CanMoveUser());

		Host.Run(LineInRow3);

		Assert.Equal(0, The.gameLogic.TotalNoOfMovingJellies);
		Assert.Equal("0", Count());
		AssertWon();
	}

	[Fact]
	public void MatchBesideCremeTakesALayerOff()
	{
		PlayLevel(3);
		Assert.Equal("2", Count());

		Host.Run(LineInRow3);

		Assert.NotEqual(ItemKind.Creme1, KindAt(1, 3));
		Assert.Equal(ItemKind.Creme1, KindAt(3, 4));
		Assert.Equal(1, The.gameLogic.TotalNoOfCreme);
		Assert.Equal("1", Count());
	}

	// The cake over four cells loses a life to each match beside it, and goes with its last.
	[Theory]
	[InlineData(8, 7)]
	[InlineData(1, 0)]
	public void MatchBesideTheCakeTakesALifeAndTheLastDestroysIt(int lives, int left)
	{
		PlayLevel(4);
		CakeCandy cake = (CakeCandy)CellAt(2, 4).candy;
		cake.lives = lives;

		Host.Run(LineInRow3);

		Assert.Equal(left, cake.lives);
		// The cake spans (2, 4) to (3, 5), so it still fills (3, 5) only while it has lives.
		Assert.Equal(left > 0, CellAt(3, 5).candy == cake);
		Assert.Equal(left > 0 ? 1 : 0, The.gameLogic.TotalNoOfCakes);
		Assert.Equal(left > 0 ? "1" : "0", Count());
	}

	[Fact]
	public void ChocolateBesideAMatchIsEatenNoneSpreadsAndTheLastWinsTheLevel()
	{
		PlayLevel(5);
		Assert.Equal("1", Count());

		Host.Run(LineInRow3);

		Assert.Equal(0, The.gameLogic.TotalNoOfChocolate);
		Assert.Equal(ItemKind.ChocolateGenerator, KindAt(6, 6));
		Assert.Equal("0", Count());
		AssertWon();
	}

	// No chocolate was eaten: one candy beside a chocolate or the generator becomes chocolate (here the generator's).
	[Fact]
	public void WithNoChocolateEatenTheGeneratorMakesOneBesideIt()
	{
		// Seed 3 makes the match in row 5 touch no chocolate, so the generator at (6, 6) turns a
		// neighbour into chocolate.
		PlayLevel(5, 3);

		Host.Run(LineInRow5);

		Assert.Equal(2, The.gameLogic.TotalNoOfChocolate);
		Assert.Equal(ItemKind.Chocolate, KindAt(3, 4));
		// (5, 6) and (6, 5) are the generator's two neighbours on the board.
		Assert.Contains(ItemKind.Chocolate, new[] { KindAt(5, 6), KindAt(6, 5) });
		Assert.Equal("2", Count());
	}

	[Fact]
	public void ChangelingsChangeAfterAMoveAndOneInAMatchIsGone()
	{
		PlayLevel(6);
		CandyObject corner = CellAt(6, 0).candy;

		Host.Run(LineInRow5);

		// Unity's == is true for a destroyed object, which Assert.Null would not see as null.
		Assert.True(corner == null);
		Assert.NotNull(CellAt(6, 0).candy.changeling);
		Assert.Equal(2, The.gameLogic.changelingCandies.Count);
		Assert.Equal("2", Count());

		// The level is started afresh, so the second move is played on the same starting board.
		PlayLevel(6);
		Host.Run(LineInRow3);

		Assert.Single(The.gameLogic.changelingCandies);
		Assert.Equal("1", Count());
	}

	[Fact]
	public void CagedCandyCannotBeSwappedAndAMatchBreaksTheCageOnly()
	{
		PlayLevel(7);
		CandyObject caged = CellAt(3, 3).candy;

		Host.Run("drag 3 3 3 2");
		// The moves are still 20 because the refused swap took no move.
		Assert.Equal(20, The.gameLogic.LeftMoves);
		Assert.Same(caged, CellAt(3, 3).candy);

		Host.Run(LineInRow3);

		Assert.False(CellAt(3, 3).cage);
		Assert.Same(caged, CellAt(3, 3).candy);
		// Breaking the cage alone earns at least its cageKill score.
		Assert.True((int)The.gameLogic.score >= ScoresSetup.cageKill);
	}

	// Row 3 is a gap: the candies of row 2 fall through their teleports to row 4.
	[Fact]
	public void CandiesFallThroughTeleportsAcrossTheGap()
	{
		PlayLevel(8);
		CandyObject[] above = { CellAt(0, 2).candy, CellAt(1, 2).candy, CellAt(2, 2).candy };

		Host.Run(LineInRow5);

		Assert.Same(above[0], CellAt(0, 4).candy);
		Assert.Same(above[1], CellAt(1, 4).candy);
		Assert.Same(above[2], CellAt(2, 4).candy);
	}

	// The harvest falls onto the collector under the line and is collected; the item generator gives the next one.
	[Fact]
	public void HarvestOnACollectorIsCollectedAndTheItemGeneratorMakesAnother()
	{
		PlayLevel(9);
		Assert.Equal("2", Count());

		Host.Run(LineInRow3);

		Assert.Equal("1", Count());
		Assert.Single(The.gameLogic.cells.Cast<Cell>(), cell => cell.candy != null && cell.candy.GetKind() == ItemKind.Harvest);
		Assert.Equal(0, The.level.ItemGenerator[0].Count);
	}

	[Fact]
	public void TopCellWhoseGeneratorIsForcedOffStaysEmpty()
	{
		PlayLevel(9);

		Host.Run(LineInRow5);

		Assert.Null(CellAt(0, 0).candy);
		Assert.NotNull(CellAt(1, 0).candy);
	}

	[Fact]
	public void TornadoWaitsItsMovesThenTakesACandyBesideIt()
	{
		PlayLevel(11);
		CandyObject tornado = CellAt(6, 6).candy;

		Host.Run(LineInRow3);
		Assert.Same(tornado, CellAt(6, 6).candy);

		Host.Run(LineInRow5);
		Assert.Same(tornado, tornado.Cell.candy);
		Assert.Equal(1, Mathf.Abs(tornado.Cell.column - 6) + Mathf.Abs(tornado.Cell.row - 6));
	}

	// The source floods the candies down to the jelly row; the match opens it, the water reaches the finish gate,
	// collects the water harvest and floods the dry flower on its way.
	[Fact]
	public void WaterFlowsFromItsSourceToTheFinishOnceJellyStopsHoldingItBack()
	{
		PlayLevel(10);
		Host.Run("wait 60");
		WaterFlow water = The.gameLogic.waterFlow;
		Assert.True(water.IsFlooded(0, 2));
		Assert.False(water.IsFlooded(3, 3));
		Assert.False(water.IsFlooded(3, 4));
		// null means the water has reached no gate yet.
		Assert.Null(The.gameLogic.GetReachedGateByWater(false));

		Host.Run(LineInRow3);

		Assert.True(water.IsFlooded(3, 7));
		Assert.NotNull(The.gameLogic.GetReachedGateByWater(false));
		Assert.Equal(ItemKind.FlowerFlooded, KindAt(0, 6));
		Assert.NotEqual(ItemKind.HarvestWater, KindAt(5, 5));
		AssertWon();
	}

	// Water comes in by the gate above, the board scrolls after it, a checkpoint on its way gives 10 moves again,
	// and once it leaves by the gate below, the board scrolls on to the next section.
	[Fact]
	public void WaterFromTheInputGateLeadsTheBoardToTheOutputGateAndOn()
	{
		PlayLevel(12);
		Host.Run("wait 60");
		WaterFlow water = The.gameLogic.waterFlow;
		// Row -1 lies above the board, where the input gate lets the water in.
		Assert.True(water.IsFlooded(3, -1));
		Assert.True(water.IsFlooded(3, 6));
		Assert.False(water.IsFlooded(3, 8));
		Assert.Equal(2, The.gameLogic.minVisibleRow);
		float scrolled = The.gameLogic.CandiesHolder.localPosition.y;

		Host.Run("drag 4 6 4 7");

		Assert.True(water.IsFlooded(3, 12));
		Assert.Equal(3, The.gameLogic.minVisibleRow);
		Assert.True(The.gameLogic.CandiesHolder.localPosition.y > scrolled);
		// The checkpoint sets the moves back to 10.
		Assert.Equal(10, The.gameLogic.LeftMoves);
		scrolled = The.gameLogic.CandiesHolder.localPosition.y;
		AssertWon();
		// After the win, the board has scrolled on to the next section.
		Assert.True(The.gameLogic.CandiesHolder.localPosition.y > scrolled);
	}
}
