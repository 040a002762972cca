/*
 * Default shuffle animation used by the base shuffle coroutine. Before the first pass, each
 * movable single-cell candy is put back at its recorded position, fires its begin trigger and
 * starts normalizing its position. It flies when game logic reports ready and otherwise ignores
 * movement. Its callback fires the end trigger and sets the shared shuffleFinished flag. The
 * after-step finishes at once, and booster shuffles also animate the shuffle booster button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefaultShuffleStrategy : ShuffleStrategy
{
	protected override IEnumerator StartShuffleAnimationAfter(Dictionary<CandyObject, Vector3> positionsInitial,
										List<CandyObject> candiesToBeShuffled, List<Cell> cellsToBeFilled,
										int shuffleTimes, bool somethingToSwap, int suffleCount)
	{
		yield break;
	}

	protected override IEnumerator StartShuffleAnimationBefore(Dictionary<CandyObject, Vector3> positionsInitial,
										List<CandyObject> candiesToBeShuffled, List<Cell> cellsToBeFilled,
										int shuffleTimes, bool somethingToSwap, int suffleCount)
	{
		bool useAnimations = The.gameLogic.IsReady();
		foreach (Cell cell in The.gameLogic.visibleCells)
		{
			CandyObject candy = cell.candy;
			if (candy == null || CandyHelper.IsMultiCellCandy(candy.GetKind()) || !candy.CanMove())
				continue;

			if (positionsInitial.ContainsKey(candy))
				candy.transform.localPosition = positionsInitial[candy];

			candy.TriggerAnimation("ShuffleBegin");
			candy.NormalizePosition(() =>
			{
				candy.TriggerAnimation("ShuffleEnd");
				shuffleFinished = true;
			}, useAnimations ? CandyObject.MovementKind.Fly : CandyObject.MovementKind.Ignore);
		}
		yield break;
	}

	protected override void AnimateBoosterButton(ShuffleReason reason)
	{
		if (reason.Equals(ShuffleReason.Booster) && The.gameLogic.useBoosterAnimations)
		{
			BoosterButton boosterButton = BoosterPanel.GetBoosterButton(SpellKind.Shuffle);
			The.gameLogic.AnimateBoosterPlacement(boosterButton, null);
		}
	}

	protected override int GetShuffleLimit(ShuffleReason reason)
	{
		// A booster use or an ended game allows one pass; otherwise the limit is 50 when the best
		// hint is forced, else 300.
		return reason.Equals(ShuffleReason.Booster) || The.gameLogic.gameEnded ? 1 : (ShouldBestHintBeForced() ? 50 : 300);
	}
}
