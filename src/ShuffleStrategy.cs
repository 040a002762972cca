/*
 * Coroutine base that reshuffles the candies on the board until some neighbouring pair can
 * combine, or until the subclass's pass limit runs out. Subclasses supply that limit and the
 * animations played before the first pass and after the last. ShuffleCoroutine locks the timer,
 * board, falling and input, then shows a text and plays a sound. Each pass collects candies from
 * shufflable cells, permutes them, may swap some for new normal candies and reassigns them to
 * cells. A failed shuffle not caused by a booster ends in a loss. Otherwise it waits until every
 * candy is ready and the subclass has set shuffleFinished, then releases all locks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class ShuffleStrategy : MonoBehaviour
{
	/// <summary>
	/// Cleared by OnShuffleBegin; subclass animations set it, and the final wait loop does not exit
	/// until it is true.
	/// </summary>
	protected bool shuffleFinished;

	protected abstract IEnumerator StartShuffleAnimationBefore(Dictionary<CandyObject, Vector3> positionsInitial,
		List<CandyObject> candiesToBeShuffled, List<Cell> cellsToBeFilled, int shuffleTimes, bool somethingToSwap,
		int suffleCount);

	protected abstract IEnumerator StartShuffleAnimationAfter(Dictionary<CandyObject, Vector3> positionsInitial,
		List<CandyObject> candiesToBeShuffled, List<Cell> cellsToBeFilled, int shuffleTimes, bool somethingToSwap,
		int suffleCount);

	protected abstract int GetShuffleLimit(ShuffleReason reason);

	protected virtual bool ShouldBestHintBeForced()
	{
		return GlobalSetup.developer || The.gameLogic.tutorial.IsActive();
	}

	protected virtual IEnumerator AnimationBeforeShuffling(ShuffleReason shuffleReason)
	{
		bool finished = false;
		string textKey = shuffleReason.Equals(ShuffleReason.Booster) ? "ShuffleActionBooster" : "ShuffleAction";
		GuiBase.SpawnBigText(Localization.Get(textKey), () => { finished = true; }, 1.0f);
		SoundUtils.PlaySound(SoundFxManager.instance.Shuffle, 1.0f);

		// The big-text callback ends this wait, and the two-second timer ends it even if the
		// callback never fires.
		Timer emergencyTimer = new Timer(2.0f);
		while (!finished && !emergencyTimer.IsEnded())
			yield return null;
	}

	protected virtual void AnimateBoosterButton(ShuffleReason reason)
	{
	}

	protected virtual void OnShuffleBegin()
	{
		shuffleFinished = false;
	}

	protected virtual void OnShuffleFinished()
	{
	}

	public IEnumerator ShuffleCoroutine(ShuffleReason shuffleReason, int changeColors)
	{
		// Saved so the colour count lowered during long shuffles is restored after the loop.
		int originalNumberOfColours = The.level.numberOfColours;
		OnShuffleBegin();
		Debug.Log("ShuffleCoroutine+ for " + shuffleReason + " GameEnded: " + The.gameLogic.gameEnded);
		BoosterPanel.DisableAllButtons();
		The.gameLogic.LockTimer();
		The.gameLogic.Lock();
		The.gameLogic.LockFall();
		The.gameLogic.BlockInput();
		The.gameLogic.IncProcessing();
		AnimateBoosterButton(shuffleReason);

		yield return StartCoroutine(AnimationBeforeShuffling(shuffleReason));

		bool somethingToSwap = false;

		int shuffleTimes = GetShuffleLimit(shuffleReason);

		Dictionary<CandyObject, Vector3> positionsInitial = new Dictionary<CandyObject, Vector3>();

		for (int shuffleI = 0; shuffleI < shuffleTimes; shuffleI++)
		{
			// Only later passes stop for a game that ended meanwhile; the first pass always runs.
			if (shuffleI > 0)
			{
				Debug.Log("Shuffle " + shuffleI + " GameEnded: " + The.gameLogic.gameEnded);
				if (The.gameLogic.gameEnded)
				{
					break;
				}
			}
			// changeColors counts passes on top of the caller's start value; past 25, every fifth
			// value removes one colour, never going below 3. Example: starting at 0, the values
			// 30, 35 and 40 each remove a colour.
			changeColors++;
			if (changeColors > 25 && (changeColors%5) == 0)
			{
				The.level.numberOfColours = Mathf.Max(3, The.level.numberOfColours - 1);
			}

			// get candies to shuffle
			List<CandyObject> candiesToBeShuffled = new List<CandyObject>();
			List<Cell> cellsToBeFilled = new List<Cell>();
			// Cells and candies are added in matching order; only the candy list is then permuted,
			// so each cell is paired with a possibly different candy.
			foreach (Cell cell in The.gameLogic.visibleCells)
			{
				if (cell.CanShuffle())
				{
					CandyObject candy = cell.candy;
					if (candy == null)
					{
						continue;
					}
					cellsToBeFilled.Add(cell);
					candiesToBeShuffled.Add(candy);
				}
			}
			Utils.Shuffle(candiesToBeShuffled);

			foreach (CandyObject candy in candiesToBeShuffled)
			{
				// Start positions feed the animations; entries persist across passes and are
				// overwritten per candy.
				positionsInitial[candy] = candy.transform.localPosition;

			}

			// The before-animation runs once, ahead of the first clearing of cells.
			if (0 == shuffleI)
			{
				yield return StartCoroutine(StartShuffleAnimationBefore(positionsInitial,
					candiesToBeShuffled, cellsToBeFilled, shuffleTimes, somethingToSwap, shuffleI));
			}

			// clear cells
			foreach (Cell cell in The.gameLogic.visibleCells)
			{
				if (!cell.CanShuffle())
					continue;

				CandyObject candy = cell.candy;
				if (candy == null)
					continue;

				// Every shufflable cell's candy is detached first, so the rebuild can place any
				// candy into any of these cells.
				candy.ClearCell();
			}

			// rebuild cells
			int i = 0;
			int changelingsInserted = 0;
			foreach (Cell cell in cellsToBeFilled)
			{
				if (i >= candiesToBeShuffled.Count)
					break;

				CandyObject candy = candiesToBeShuffled[i];
				int minChangeColors = 10;
				// Replacement needs a candy that is not a level target, at least 10 counted
				// passes, either 20 passes or a candy asking for replacement, a random roll below
				// 20 plus twice the count, and no changeling. Example: at a count of 12, a roll
				// below 44 qualifies.
				if (!The.gameLogic.IsCandyInTarget(candy) && changeColors >= minChangeColors &&
				    (changeColors >= 20 || candy.ReplaceOnShuffle()) &&
				    The.gameLogic.RandomRange(0, 100) < 20 + changeColors*2 &&
				    !The.gameLogic.IsChangeling(candy))
				{
					// The killed candy's recorded position is dropped, and the new normal candy
					// starts at the old candy's spot with no movement.
					positionsInitial.Remove(candy);
					Vector3 position = candy.transform.localPosition; 
					candy.KillSilent(true);
					cell.AddNormalCandy(movementKind: CandyObject.MovementKind.Ignore, position: position);
					changelingsInserted++;
					candy = cell.candy;
				}

				// The candy is placed with Ignore movement; the visible travel is left to the
				// strategy animations.
				positionsInitial[candy] = candy.transform.localPosition;
				candy.SetCell(cell, null, CandyObject.MovementKind.Ignore);
				i++;
			}

			if (i < candiesToBeShuffled.Count)
				Debug.LogError("i < candies");

			// set shuffled candies ready
			foreach (Cell cell in The.gameLogic.visibleCells)
			{
				CandyObject candy = cell.candy;
				if (candy == null || !candy.CanMove()) continue;

				candy.Ready = true;
				// Each movable candy and its movable four neighbours are marked ready; any pair
				// that can combo makes this pass succeed.
				foreach (GameLogic.XY dxy in GameLogic.Neighbours4)
				{
					CandyObject neighbour = cell.GetNeighbour(dxy.x, dxy.y);
					if (neighbour == null || !neighbour.CanMove()) continue;

					neighbour.Ready = true;
					
					if (The.gameLogic.CanCombo(candy, neighbour, true))
						somethingToSwap = true;
				}
			}

			// The loop stops on the first pass that finds a swap, or on the last allowed pass,
			// running the after-animation either way; otherwise it waits a frame and tries again.
			if (somethingToSwap || shuffleI == shuffleTimes - 1)
			{
				yield return StartCoroutine(StartShuffleAnimationAfter(positionsInitial,
					candiesToBeShuffled, cellsToBeFilled, shuffleTimes, somethingToSwap, shuffleI));
				break;
			}
			else
			{
				yield return null;
			}
		}
		The.level.numberOfColours = originalNumberOfColours;

		// A booster shuffle never causes a loss, even when no swap was found.
		if (!somethingToSwap && !shuffleReason.Equals(ShuffleReason.Booster))
		{
			if (!The.gameLogicAbstract.gameEnded)
			{
				The.gameLogic.Lose(LostCondition.NoPossibleMoves);
			}
			else
			{
				Debug.LogError("Game already ended - no reason to Lose with NoPossibleMoves after shuffle");
			}
		}
		else
		{
			// Wait untill all candies ready
			while (true)
			{
				bool ready = true;
				foreach (Cell cell in The.gameLogic.visibleCells)
				{
					ready = ready && (cell.candy == null || cell.candy.Ready);
				}

				// Both conditions are needed; the loop checks once per frame and then adds a
				// one-second pause.
				if (ready && shuffleFinished) break;

				yield return null;
			}
			yield return new WaitForSeconds(1.0f);
		}

		// Locks taken at the start are released here in the same coroutine, before the booster use
		// is reported.
		The.gameLogic.Unlock();
		The.gameLogic.UnlockFall();
		The.gameLogic.UnblockInput();
		The.gameLogic.DecProcessing();
		The.gameLogic.ResetHintTimer();
		The.gameLogic.UnlockTimer();
		The.gameLogic.shuffling = false;
		Debug.Log("ShuffleCoroutine-");
		BoosterPanel.EnableAllButtons();

		if (shuffleReason.Equals(ShuffleReason.Booster))
		{
			The.gameLogic.OnBoosterUsedPublic(SpellKind.Shuffle);
		}
		OnShuffleFinished();
	}
}
