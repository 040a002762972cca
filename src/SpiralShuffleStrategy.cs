/*
 * Spiral shuffle animation. Before the first pass, each recorded candy spirals from its cell to
 * the board centre over one second. After the last pass, each movable single-cell candy flies to
 * its current cell for another second, and then shuffleFinished is set. Booster shuffles get one
 * pass; otherwise the limit is 40 when the best hint is forced, else 100.
 */
using GameSpace;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpiralShuffleStrategy : ShuffleStrategy
{
	private const float animationTime = 1.0f;
	private Vector3 targetPosition;

	protected override int GetShuffleLimit(ShuffleReason reason)
	{
		return reason.Equals(ShuffleReason.Booster) ? 1 : (ShouldBestHintBeForced() ? 40 : 100);
	}

	protected override IEnumerator StartShuffleAnimationBefore(Dictionary<CandyObject, Vector3> positionsInitial,
		List<CandyObject> candiesToBeShuffled, List<Cell> cellsToBeFilled, int shuffleTimes,
		bool somethingToSwap, int suffleCount)
	{
		// The centre is the middle column and the midpoint of the visible rows; for example, 9
		// columns give column 4.0.
		targetPosition = Cell.GetTargetPosition(The.level.numberOfColumns / 2.0f - 0.5f,
			(The.gameLogic.minVisibleRow + The.gameLogic.maxVisibleRow) / 2.0f);
		foreach (KeyValuePair<CandyObject, Vector3> pair in positionsInitial)
		{
			CandyObject candy = pair.Key;
			if (candy != null)
				candy.FlySpiral(animationTime, 1.0f, 0.0f, candy.Cell.localPosition, targetPosition);
		}

		yield return new WaitForSeconds(animationTime);
	}

	protected override IEnumerator StartShuffleAnimationAfter(Dictionary<CandyObject, Vector3> positionsInitial,
		List<CandyObject> candiesToBeShuffled, List<Cell> cellsToBeFilled, int shuffleTimes,
		bool somethingToSwap, int suffleCount)
	{
		foreach (var cell in The.gameLogic.visibleCells)
		{
			if (cell.candy == null || CandyHelper.IsMultiCellCandy(cell.candy.GetKind()) || !cell.CanMove())
				continue;

			cell.candy.Cell = cell;
			cell.candy.Fly2(animationTime, cell.localPosition);
		}

		yield return new WaitForSeconds(animationTime);
		shuffleFinished = true;
	}
}
