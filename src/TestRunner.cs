/*
 * Drives a scripted level test. ManualStart records expectations for each cell from the level.
 * RunNextTest performs the next scripted swap, WaitAfter holds the caller for that move's delay,
 * and CheckFinishTest checks every assertion once all moves have run. Failures are counted and
 * collected in a message buffer. The outcome locks the board, then after 1.5 seconds completes or
 * loses the level. Update fails the test once the level's real-time limit passes.
 */
using GameSpace;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class TestRunner : MonoBehaviour
{
	/// <summary>
	/// Keyed by the candy present at start, so these checks follow that candy object wherever it
	/// moves.
	/// </summary>
	private Dictionary<CandyObject, TestCell> expectedResults = new Dictionary<CandyObject, TestCell>();
	private Dictionary<Cell, TestCell> expectedCellResults = new Dictionary<Cell, TestCell>();
	private StringBuilder messages = new StringBuilder();
	private int testMove = 0;
	private int failedTests = 0;
	/// <summary>
	/// Makes CheckResults evaluate and finish only once.
	/// </summary>
	private bool resultChecked = false;
	float startedTime;
	private float waitAfter;
	/// <summary>
	/// Created on the first WaitAfter poll and reset by each new move, so each delay starts when it
	/// is first polled.
	/// </summary>
	private Timer waitAfterTimer;

	public bool Finished { get; set; }
	public string Results { get; set; }

	public void ManualStart()
	{
		startedTime = Time.realtimeSinceStartup;

		// Each cell whose test entry is not None gets an expectation: cell assertion kinds are
		// keyed by the cell, the others by its current candy; Add throws if the same key appears
		// twice.
		foreach (Cell c in The.gameLogic.cells)
		{
			TestCell result = The.level.GetTestCell(c.column, c.row);
			if (result.result != TestCellResult.None)
			{
				if (IsCellTest(result))
				{
					expectedCellResults.Add(c, result);
				}
				else
				{
					expectedResults.Add(c.candy, result);
				}
			}
		}
	}

	private static bool IsCellTest(TestCell testCell)
	{
		return testCell.result == TestCellResult.AssertCellContent ||
			testCell.result == TestCellResult.AssertFieldObject ||
			testCell.result == TestCellResult.AssertCage ||
			testCell.result == TestCellResult.AssertMovingJelly;
	}

	public bool RunNextTest()
	{
		// Each call consumes one move; a refused swap is recorded as a failure but the move still
		// counts as played.
		if (testMove < The.level.test.moves.Count)
		{
			Coords coords1 = The.level.test.moves[testMove].combo1;
			Coords coords2 = The.level.test.moves[testMove].combo2;
			waitAfter = The.level.test.moves[testMove].waitAfter;
			waitAfterTimer = null;
			CandyObject c1 = The.gameLogic.GetCandy(coords1);
			CandyObject c2 = The.gameLogic.GetCandy(coords2);
			if (!The.gameLogic.Swap(c1, c2))
			{
				FailTest("Unable to move " + coords1 + " and " + coords2);
			}
			testMove++;
			return true;
		}
		return false;
	}

	public bool CheckFinishTest()
	{
		// True only once every move has been played.
		if (testMove == The.level.test.moves.Count)
		{
			CheckResults();
			return true;
		}
		return false;
	}

	public void CheckResults()
	{
		if (resultChecked)
			return;
		resultChecked = true;
		foreach (KeyValuePair<CandyObject, TestCell> pair in expectedResults)
		{
			CandyObject candy = pair.Key;
			TestCell result = pair.Value;
			switch (result.result)
			{
				case TestCellResult.Killed:
					// A removed candy also counts as killed.
					Assert(candy == null || candy.killed, result.result, candy, "Candy killed", candy, candy.Cell);
					break;
				case TestCellResult.Alive:
					Assert(candy != null && !candy.killed, result.result, candy, "Candy alive", candy, candy.Cell);
					break;
				case TestCellResult.CakeLives:
					CakeCandy cakeCandy = candy as CakeCandy;
					// Cakes and tornadoes both compare against the lives field, and a candy of any
					// other type fails.
					Assert(cakeCandy != null && cakeCandy.lives == result.lives, result.result, candy, "Cake lives is " + result.lives, cakeCandy != null ? cakeCandy.lives : 0, candy.Cell);
					break;
				case TestCellResult.TornadoSkipMoves:
					TornadoCandy tornadoCandy = candy as TornadoCandy;
					Assert(tornadoCandy != null && tornadoCandy.skipMovesLeft == result.lives, result.result, candy, "Tornado skip moves is " + result.lives, tornadoCandy != null ? tornadoCandy.skipMovesLeft : 0, candy.Cell);
					break;
			}
		}

		foreach (KeyValuePair<Cell, TestCell> pair in expectedCellResults)
		{
			Cell cell = pair.Key;
			TestCell result = pair.Value;
			switch (result.result)
			{
				case TestCellResult.AssertCellContent:
					// An empty cell matches only an expected Normal kind.
					Assert((cell.content != null && cell.content.GetCellKind() == result.cellKind) ||
						(cell.content == null && result.cellKind == CellKind.Normal)
						, result.result, cell, "Cell content is " + result.cellKind, cell.content, cell);
					break;
				case TestCellResult.AssertFieldObject:
					Assert(cell.candy != null && cell.candy.GetPreciseKind() == result.itemKind, result.result, cell.candy, "Candy is " + result.itemKind, cell.candy != null ? cell.candy.GetPreciseKind().ToString() : "null", cell);
					break;
				case TestCellResult.AssertCage:
					Assert(cell.cage == result.boolean, result.result, cell.candy, result.boolean, cell.cage, cell);
					break;
				case TestCellResult.AssertMovingJelly:
					Assert(cell.HasMovingJelly() == result.boolean, result.result, cell.candy, result.boolean, cell.HasMovingJelly(), cell);
					break;
			}
		}
		FinishTest();
	}

	private void FinishTest()
	{
		if (failedTests == 0)
		{
			Message("***************** TEST PASSED ********************");
			StartCoroutine(OnSuccess());
		}
		else
		{
			Message("***************** TEST FAILED (" + failedTests + ") ********************");
			StartCoroutine(OnFail());
		}
	}

	/// <summary>
	/// Results are published before the board locks; after 1.5 seconds the lock is lifted and the
	/// level lost.
	/// </summary>
	System.Collections.IEnumerator OnFail()
	{
		OnFinished();
		The.gameLogic.Lock();
		yield return new WaitForSeconds(1.5f);
		The.gameLogic.Unlock();
		The.gameLogic.Lose(LostCondition.ManualLost);
	}

	System.Collections.IEnumerator OnSuccess()
	{
		OnFinished();
		The.gameLogic.Lock();

		yield return new WaitForSeconds(1.5f);
		The.gameLogic.LevelComplete();
	}

	void OnFinished()
	{
		Finished = true;
		Results = messages.ToString();
	}

	private void Assert(bool condition, TestCellResult test, object obj, object expected, object real, Cell cell)
	{
		// Produces text such as "Alive (2x4): Expected Candy alive, but got X (X)", with the
		// column before the row.
		if (!condition)
			FailTest(string.Format("{3} ({4}x{5}): Expected {0}, but got {1} ({2})", expected, real, obj, test, cell.column, cell.row));
	}

	private void FailTest(string message)
	{
		Message(message);
		failedTests++;
	}

	void Message(string message)
	{
		messages.AppendLine(message);
		Debug.Log("TEST: " + message);
	}

	public void Update()
	{
		// Once finished, time-limit checks stop, so that failure is raised once.
		if (!Finished)
		{
			CheckTimeLimit();
		}
	}

	private void CheckTimeLimit()
	{
		float currentTime = Time.realtimeSinceStartup;
		float elapsedTime = currentTime - startedTime;
		// Uses real time since start, so the limit does not depend on the time scale.
		if (elapsedTime > The.level.test.timeLimit)
		{
			FailTest(string.Format("Time limit exeeded ({0} seconds)", The.level.test.timeLimit));
			FinishTest();
		}
	}

	public bool WaitAfter()
	{
		// True while the current move's delay runs; a zero or negative delay never waits. Example:
		// waitAfter 2 keeps returning true for two seconds after the first poll.
		if (waitAfter > 0)
		{
			if (waitAfterTimer == null)
			{
				waitAfterTimer = new Timer(waitAfter);
			}

			return !waitAfterTimer.IsEnded();
		}
		return false;
	}

}
