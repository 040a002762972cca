using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Boosters cast from the booster panel, bought with rubies, the shuffle of a board without moves, the hint after idling, and the tutorial
// level (ThirdCampaign 1: a Killer step on cell 5,5, then a Match3Horizontal step that allows only the swap of 2,2 with 3,2).
public class BoostersTests
{
	// Gives the player one booster and clicks its button on the panel.
	static void Cast(SpellKind spellKind)
	{
		// The booster is added before the click, so the click casts it instead of opening the buy
		// popup that an empty count brings up.
		GlobalLogic.AddBoosterCount(spellKind, 1);
		Host.Run("click Booster" + spellKind);
	}

	/// <summary>
	/// Empty cells give a null candy and are dropped before the predicate runs, so the predicate
	/// never sees null.
	/// </summary>
	static List<CandyObject> Candies(Func<CandyObject, bool> which)
	{
		return The.gameLogic.cells.Cast<Cell>().Select(cell => cell.candy).Where(candy => candy != null && which(candy)).ToList();
	}

	/// <summary>
	/// Only labels active in the hierarchy count; with none shown the result is null, which the
	/// tests use to check that a label has gone.
	/// </summary>
	static string Label(string name)
	{
		return Object.FindObjectsOfType<UILabel>().Where(label => label.name == name && label.gameObject.activeInHierarchy).Select(label => label.text).FirstOrDefault();
	}

	static void StartTutorialLevel()
	{
		// Both the saved prefs and the progress held in memory are dropped, so neither carries
		// into the level.
		PlayerPrefs.DeleteAll();
		The.progress = null;
		Host.Start("--level", "1 ThirdCampaign");
	}

	// Level 3 has moves and a time limit, so both boosters are offered.
	[Fact]
	public void ExtraMovesAndTimeAreAddedAndTheirCountsGoDown()
	{
		BoardTests.PlayLevel(3);
		int moves = The.gameLogic.LeftMoves;
		float time = The.gameLogic.TimeLimit;

		Cast(SpellKind.AddMoves);
		Cast(SpellKind.AddTime);

		// The boosters add 10 moves and 30 seconds; the time is compared to three decimal places.
		Assert.Equal(moves + 10, The.gameLogic.LeftMoves);
		Assert.Equal(time + 30, The.gameLogic.TimeLimit, 3);
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.AddMoves));
		// The count is read from the panel's label as well, which must show the spent count as
		// "0".
		Assert.Equal("0", Label("AddTime"));
	}

	[Fact]
	public void TimeFreezeSlowsTheClockToHalf()
	{
		BoardTests.PlayLevel(3);
		Cast(SpellKind.TimeFreeze);
		float passed = The.gameLogic.passedTime;

		Host.Run("wait 60");

		// After the freeze, passedTime goes on at half speed; the compare is to one decimal place,
		// so 0.95 to 1.05 passes.
		Assert.Equal(1f, The.gameLogic.passedTime - passed, 1);
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.TimeFreeze));
	}

	// When the time runs out, the extra time the player has is offered, and used it goes on.
	[Fact]
	public void ExtraTimeOwnedIsOfferedWhenTheTimeRunsOut()
	{
		BoardTests.PlayLevel(3);
		GlobalLogic.AddBoosterCount(SpellKind.AddTime, 1);

		// Waits up to 3000 steps for the time to run out and the offer to show.
		Host.RunUntil(() => Object.FindObjectOfType<SpellPopup>() != null, 3000);
		Host.Run("wait 1");
		Assert.Equal("1", Label("spellCount"));
		Host.Run("click useButton");

		Assert.Null(Object.FindObjectOfType<SpellPopup>());
		// The 30 added seconds start running at once, so a little under 30 is left.
		Assert.InRange(The.gameLogic.TimeLeft, 25, 30);
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.AddTime));
		Assert.False(The.gameLogic.gameEnded);
	}

	// The Mega flies from its button to a candy that it takes the place of; the Joker puts five jokers in place of candies.
	[Fact]
	public void MegaAndJokersTakeThePlaceOfCandies()
	{
		BoardTests.PlayLevel(1);

		Cast(SpellKind.Mega);
		Assert.Single(Candies(candy => candy.GetPreciseKind() == ItemKind.Mega));

		GlobalLogic.AddBoosterCount(SpellKind.Joker, 1);
		UICamera.Click(GameObject.Find("BoosterJoker"));
		// The Joker's count is polled instead of being read right after the click.
		Host.RunUntil(() => GlobalLogic.GetBoosterCount(SpellKind.Joker) == 0, 300);
		Assert.Equal(5, Candies(candy => candy is JokerCandy).Count);
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.Mega));
	}

	[Fact]
	public void ShuffleMovesTheCandiesOfTheBoardAround()
	{
		BoardTests.PlayLevel(1);
		// Keyed by the candy object, so each candy's old cell can be looked up after the shuffle.
		Dictionary<CandyObject, Cell> before = Candies(candy => true).ToDictionary(candy => candy, candy => candy.Cell);

		GlobalLogic.AddBoosterCount(SpellKind.Shuffle, 1);
		// Read after the add, so any count owned before does not change the target of owned - 1.
		int owned = GlobalLogic.GetBoosterCount(SpellKind.Shuffle);
		UICamera.Click(GameObject.Find("BoosterShuffle"));
		Host.RunUntil(() => GlobalLogic.GetBoosterCount(SpellKind.Shuffle) == owned - 1, 600);

		// Destroyed candies compare equal to null in Unity and are dropped before their Cell is
		// read.
		List<CandyObject> kept = before.Keys.Where(candy => candy != null).ToList();
		// The bound is half of all candies recorded, destroyed ones included: with 81 candies, 81
		// / 2 = 40, so at least 41 must have moved.
		Assert.True(kept.Count(candy => candy.Cell != before[candy]) > before.Count / 2);
	}

	// The Killer waits for a cell; its count goes down when the tapped cell's candy is gone.
	[Fact]
	public void KillerClearsTheCellTappedAfterIt()
	{
		BoardTests.PlayLevel(1);
		CandyObject target = BoardTests.CandyAt(3, 3);

		Cast(SpellKind.Killer);
		// Still 1 after the click: the Killer is only spent once a cell is tapped, and until then
		// its button shows the active state.
		Assert.Equal(1, GlobalLogic.GetBoosterCount(SpellKind.Killer));
		Assert.True(GameObject.Find("BoosterKiller").GetComponent<BoosterButton>().activeState.activeSelf);
		Host.Run("tap 3 3");

		// Compared with == so that Unity's destroyed-object equality applies; Assert.Null checks
		// only the reference.
		Assert.True(target == null);
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.Killer));
		// The Killer costs no move: the level's 20 moves are all left.
		Assert.Equal(20, The.gameLogic.LeftMoves);
	}

	// A cell left without a candy for a moment (its candy killed, the next not yet come in) has nothing for the Killer:
	// tapped, it puts the Killer back unused.
	[Fact]
	public void KillerTappedOnACellWithoutACandyIsPutBackUnused()
	{
		BoardTests.PlayLevel(1);
		Cast(SpellKind.Killer);
		GameObject.Find("0x0").SendMessage("OnMouseDown");
		// The first Killer empties 0,0; the second tap must land before a new candy comes in but
		// after the input is unlocked.
		Host.RunUntil(() => BoardTests.CandyAt(0, 0) == null && !The.gameLogic.IsInputLocked(), 300);

		GlobalLogic.AddBoosterCount(SpellKind.Killer, 1);
		UICamera.Click(GameObject.Find("BoosterKiller"));
		// Sent at once, with no wait, so the cell is still empty.
		GameObject.Find("0x0").SendMessage("OnMouseDown");

		Assert.False(GameObject.Find("BoosterKiller").GetComponent<BoosterButton>().activeState.activeSelf);
		Assert.Equal(1, GlobalLogic.GetBoosterCount(SpellKind.Killer));
	}

	// The Killer's flight used to unblock the input once more than it blocked it, so a swap went through while the next booster flew.
	[Fact]
	public void AfterTheKillerNoSwapGoesThroughWhileTheMegaFlies()
	{
		BoardTests.PlayLevel(1);
		Cast(SpellKind.Killer);
		Host.Run("tap 0 6");
		GlobalLogic.AddBoosterCount(SpellKind.Mega, 1);

		UICamera.Click(GameObject.Find("BoosterMega"));
		// Ten steps leave the Mega still in flight when the drag is made.
		Host.Run("wait 10");
		Host.Run("drag 4 0 4 1");

		// The drag must be refused while the Mega flies, so no move is spent.
		Assert.Equal(20, The.gameLogic.LeftMoves);
	}

	// The best hint is shown as the hint and stays so when the hints are checked again.
	[Fact]
	public void BestHintShowsTheBestMove()
	{
		BoardTests.PlayLevel(1);

		Cast(SpellKind.BestHint);
		// A copy, so what is compared is the hint as shown before CheckPossibleMoves runs.
		List<CandyObject> shown = new List<CandyObject>(The.gameLogic.hint);
		The.gameLogic.CheckPossibleMoves(true);

		Assert.Equal(2, shown.Count);
		Assert.Equal(shown, The.gameLogic.hint);
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.BestHint));
	}

	// With none left the buy popup shows; buying takes 30 rubies for 3 boosters and casts one of them.
	[Fact]
	public void WithNoneLeftTheBuyPopupShowsAndNothingIsAddedWithoutPayment()
	{
		BoardTests.PlayLevel(1);

		// None owned, so the click opens the buy popup instead of casting.
		Host.Run("click BoosterMega");
		Assert.NotNull(Object.FindObjectOfType<BuySpellPopup>());
		// Without the rubies to pay, the buy opens the shop and adds nothing.
		Host.Run("click buyButton");
		Assert.Equal(0, GlobalLogic.GetBoosterCount(SpellKind.Mega));
		Assert.Empty(Candies(candy => candy.GetPreciseKind() == ItemKind.Mega));
		Assert.Contains(Object.FindObjectsOfType<IngamePopupGeneral>(), popup => popup.name == "ShopPopup(Clone)");
		Host.Run("click CloseShop");

		int rubies = Wealth.Get(WealthType.RUBIES);
		Wealth.AddLocally(WealthType.RUBIES, 40, TransactionType.AdminRubies, DateTime.UtcNow);
		Host.Run("click buyButton");

		Assert.Null(Object.FindObjectOfType<BuySpellPopup>());
		// 40 rubies cover the price of 30: starting from 0, 10 are left.
		Assert.Equal(rubies + 40 - 30, Wealth.Get(WealthType.RUBIES));
		// Three are bought and one of them is cast at once, so 2 are left.
		Assert.Equal(2, GlobalLogic.GetBoosterCount(SpellKind.Mega));
		Assert.Single(Candies(candy => candy.GetPreciseKind() == ItemKind.Mega));
	}

	// ThirdCampaign 2 starts from fixed candies of which no swap makes a line: they are shuffled until one does.
	[Fact]
	public void BoardWithoutMovesIsShuffled()
	{
		PlayerPrefs.DeleteAll();
		Host.Start("--level", "2 ThirdCampaign");
		// Colours are sorted so that the check below ignores where they stand: a shuffle must keep
		// the same colours, only moved.
		List<ColorKind> colors = Candies(candy => true).Select(candy => candy.GetColor()).OrderBy(color => color).ToList();
		The.gameLogic.CheckPossibleMoves();
		// An empty hint is how the test knows the fixed start has no move.
		Assert.Empty(The.gameLogic.hint);

		Host.Run("click playButton");
		// Polled, since the shuffle runs over several frames once play starts.
		Host.RunUntil(() => !The.gameLogic.shuffling, 300);
		The.gameLogic.CheckPossibleMoves();

		Assert.Equal(2, The.gameLogic.hint.Count);
		Assert.Equal(colors, Candies(candy => true).Select(candy => candy.GetColor()).OrderBy(color => color));
		Assert.False(The.gameLogic.gameEnded);
	}

	// Idle, the hint pulses after 8 seconds: two neighbouring candies whose swap makes a line.
	[Fact]
	public void IdlingShowsAHint()
	{
		BoardTests.PlayLevel(1);
		// A candy counts as pulsing while its scale is anything but one.
		Func<List<CandyObject>> pulsing = () => Candies(candy => candy.transform.localScale != Vector3.one);
		Assert.Empty(pulsing());

		Host.Run("wait 180");

		Assert.Equal(2, pulsing().Count);
		// Neighbours are one cell apart by row plus column: 2,3 with 3,3 gives 1 + 0 = 1, while a
		// diagonal pair gives 2.
		Assert.Equal(1, Math.Abs(pulsing()[0].Cell.column - pulsing()[1].Cell.column) + Math.Abs(pulsing()[0].Cell.row - pulsing()[1].Cell.row));
	}

	// The level gives one of each booster for its play.
	[Fact]
	public void TutorialStepsAllowOnlyTheirMove()
	{
		StartTutorialLevel();
		Assert.Equal("BoosterTutorial", Label("tutorial"));
		Assert.Equal("1", Label("Mega"));
		// During BoosterTutorial only the Killer's button is enabled.
		Assert.Equal(new[] { "BoosterKiller" }, Object.FindObjectsOfType<BoosterButton>().Where(b => b.button.isEnabled).Select(b => b.name));
		Host.Run("drag 2 2 3 2");
		// The Killer step refuses the swap, so no move is spent.
		Assert.Equal(20, The.gameLogic.LeftMoves);

		Host.Run("click BoosterKiller");
		Host.Run("tap 5 5");
		Assert.Equal("Match3Horizontal", Label("tutorial"));
		Host.Run("drag 0 0 1 0");
		// Any swap but 2,2 with 3,2 is refused in this step.
		Assert.Equal(20, The.gameLogic.LeftMoves);
		Host.Run("drag 2 2 3 2");

		// The allowed swap spends one move and ends the tutorial.
		Assert.Equal(19, The.gameLogic.LeftMoves);
		Assert.False(The.gameLogic.tutorial.IsActive());
		Assert.Null(Label("tutorial"));
	}

	// The help button pages through the screens of the level's tutorial kinds; past the last one the popup closes.
	[Fact]
	public void HelpShowsTheTutorialsOfTheLevel()
	{
		StartTutorialLevel();
		Host.Run("click BoosterKiller");
		Host.Run("tap 5 5");

		Host.Run("click helpButton");
		Assert.Equal("BoosterTutorial", Label("help"));
		Host.Run("click nextButton");
		// The pages follow the order of the level's steps.
		Assert.Equal("Match3Horizontal", Label("help"));
		Host.Run("click nextButton");
		Assert.Null(Object.FindObjectOfType<TutorialPopup>());
	}
}
