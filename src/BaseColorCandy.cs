/*
 * Detects and resolves straight matches for colored candies on the board. Run lengths are found by
 * walking outward from a candy in each of four directions until the walk reaches a neighbour that
 * does not match, is hidden or is walled off. Those counts serve move evaluation: CanCombo and
 * GetSwapEstimation swap two candies temporarily, measure, then swap back. They also drive match
 * resolution: CheckBurnPrivateWithColor ranks the local shape, defers to any nearby candy whose
 * shape ranks higher, then starts ActivateLine or ActivateFantik coroutines that share one combo
 * id. Those coroutines pre-kill and lock the candies involved, animate them merging toward this
 * candy when a special piece is earned, burn them, and place the earned piece in the first usable
 * cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BaseColorCandy : CandyObject
{
	/// <summary>
	/// Seconds the merge animation in ActivateLine and ActivateFantik lasts before the candies
	/// burn.
	/// </summary>
	private const float MergeTime = 0.4f;

	protected abstract bool CanBurnLine(bool checkReady);

	protected abstract int GetBurnLineLength(bool checkReady);

	protected abstract List<CandyObject> GetBurnAffectedCandies();

	public abstract bool FitColor(ColorKind checkColor);

	/// <summary>
	/// Longest run through this candy along one axis, not counting the candy itself: horizontal is
	/// the sum of the walks toward +x and -x, vertical likewise, and the larger wins. A -10 from an
	/// unready neighbour pulls that axis sum down.
	/// </summary>
	protected int GetMaxLine(ColorKind checkColor, bool checkReady)
	{
		int max1 = GetMaxLineSegment(checkColor, 1, 0, checkReady) + GetMaxLineSegment(checkColor, -1, 0, checkReady);
		int max2 = GetMaxLineSegment(checkColor, 0, 1, checkReady) + GetMaxLineSegment(checkColor, 0, -1, checkReady);
		return Mathf.Max(max1, max2);
	}

	/// <summary>
	/// Collects the candies of whichever axis has more matches, excluding this candy; on a tie the
	/// vertical list is returned. The first list of each pair is extended in place and returned.
	/// </summary>
	protected List<CandyObject> GetMaxLineCandies(ColorKind checkColor, bool checkReady)
	{
		var horizontalCandiesLeft = GetMaxLineSegmentCandies(checkColor, 1, 0, checkReady);
		var horizontalCandiesRight = GetMaxLineSegmentCandies(checkColor, -1, 0, checkReady);

		var verticalCandiesUp = GetMaxLineSegmentCandies(checkColor, 0, 1, checkReady);
		var verticalCandiesDown = GetMaxLineSegmentCandies(checkColor, 0, -1, checkReady);

		if (horizontalCandiesLeft.Count + horizontalCandiesRight.Count > verticalCandiesUp.Count + verticalCandiesDown.Count)
		{
			horizontalCandiesLeft.AddRange(horizontalCandiesRight);
			return horizontalCandiesLeft;
		}

		verticalCandiesUp.AddRange(verticalCandiesDown);
		return verticalCandiesUp;
	}

	/// <summary>
	/// Counts consecutive matching candies stepping (dx, dy) at a time from this candy, stopping at
	/// the first neighbour that is missing, not a BaseColorCandy, of another color or in a hidden
	/// cell. With checkReady set, reaching an unready matching candy returns -10 instead, so any
	/// sum built on it falls far below the 3 needed for a match, e.g. -10 + 2 + 1 = -7.
	/// </summary>
	protected int GetMaxLineSegment(ColorKind checkColor, int dx, int dy, bool checkReady)
	{
		int max = 0;
		int ix = 0;
		int iy = 0;
		while (true)
		{
			ix += dx;
			iy += dy;
			CandyObject candyObject = GetNeighbour(ix, iy);
			BaseColorCandy candy = candyObject as BaseColorCandy;
			if (candy != null && candy.FitColor(checkColor) && candy.Cell.IsVisible())
			{
				if (checkReady && !candyObject.Ready)
				{
					return -10;
				}

				// A cell's wall flag blocks the border reached by stepping +x from it: when moving
				// in -x the newly reached cell is tested, when moving in +x the cell one step back
				// is tested (offset 0 on the first step). wallHorizontal plays the same role for
				// the y axis below.
				if (dy == 0)
				{
					if (dx < 0 && candyObject.Cell.wall)
					{
						break;
					}

					if (dx > 0)
					{
						CandyObject prevCandyObject = GetNeighbour(ix - dx, iy);
						if (prevCandyObject != null && prevCandyObject.Cell.wall)
						{
							break;
						}
					}
				}

				if (dx == 0)
				{
					if (dy < 0 && candyObject.Cell.wallHorizontal)
					{
						break;
					}

					if (dy > 0)
					{
						CandyObject prevCandyObject = GetNeighbour(ix, iy - dy);
						if (prevCandyObject != null && prevCandyObject.Cell.wallHorizontal)
						{
							break;
						}
					}
				}

				max++;
			}
			else
			{
				break;
			}
		}

		return max;
	}

	/// <summary>
	/// Same outward walk as GetMaxLineSegment, but it returns the matching candies themselves and
	/// stops only at a missing or non-matching neighbour; an unready match with checkReady set
	/// yields an empty list.
	/// </summary>
	protected List<CandyObject> GetMaxLineSegmentCandies(ColorKind checkColor, int dx, int dy, bool checkReady)
	{
		var list = new List<CandyObject>();
		int ix = 0;
		int iy = 0;
		while (true)
		{
			ix += dx;
			iy += dy;
			CandyObject candyObject = GetNeighbour(ix, iy);
			BaseColorCandy candy = candyObject as BaseColorCandy;
			if (candy != null && candy.FitColor(checkColor))
			{
				if (checkReady && !candyObject.Ready)
				{
					return new List<CandyObject>();
				}

				list.Add(candyObject);
			}
			else
			{
				break;
			}
		}

		return list;
	}

	/// <summary>
	/// Tests whether swapping this candy with b would produce a match. SwapCandyTemp is called
	/// twice so the board is back in its original state before returning. With two colored candies
	/// a match on either side suffices; with a movable non-colored b only this candy's lines are
	/// checked; an immovable b never combos.
	/// </summary>
	public override bool CanCombo(CandyObject b, bool checkReady)
	{
		BaseColorCandy bColor = b as BaseColorCandy;
		if (bColor != null)
		{
			The.gameLogic.SwapCandyTemp(this, b);
			bool canBurnA = CanBurnLine(checkReady);
			bool canBurnB = bColor.CanBurnLine(checkReady);
			The.gameLogic.SwapCandyTemp(this, b);
			return canBurnA || canBurnB;
		}

		if (b.CanMove())
		{
			The.gameLogic.SwapCandyTemp(this, b);
			bool canBurn = CanBurnLine(checkReady);
			The.gameLogic.SwapCandyTemp(this, b);
			return canBurn;
		}

		return false;
	}

	/// <summary>
	/// Scores a prospective swap by exchanging the candies temporarily, rating each side that would
	/// burn, restoring the board, and returning the better side. Swaps with non-colored candies
	/// rate 0.
	/// </summary>
	public override int GetSwapEstimation(CandyObject b)
	{
		BaseColorCandy bColor = b as BaseColorCandy;
		if (bColor != null)
		{
			The.gameLogic.SwapCandyTemp(this, b);
			int maxLineA = GetBurnLineLength(true);
			int maxLineB = bColor.GetBurnLineLength(true);
			var candiesListA = GetBurnAffectedCandies();
			var candiesListB = bColor.GetBurnAffectedCandies();
			int estA = CanBurnLine(true) ? GetSwapEstimation(maxLineA, candiesListA) : 0;
			int estB = bColor.CanBurnLine(true) ? GetSwapEstimation(maxLineB, candiesListB) : 0;
			The.gameLogic.SwapCandyTemp(this, b);
			return Mathf.Max(estA, estB);
		}

		return 0;
	}

	/// <summary>
	/// Rates one burn: runs under 3 score 0, a run of 4 adds 200, a run of 5 or more adds 400, and
	/// a run of exactly 3 adds nothing extra. Each affected candy's cell then adds its own
	/// estimate, and each distinct orthogonal neighbour cell outside the affected set adds its
	/// neighbour estimate once, tracked through cellsMet.
	/// </summary>
	private int GetSwapEstimation(int maxLine, List<CandyObject> a)
	{
		int score = 0;
		if (maxLine < 3)
		{
			return 0;
		}
		if (maxLine == 4)
		{
			score += 200;
		}
		else if (maxLine >= 5)
		{
			score += 400;
		}
		var cellsMet = new HashSet<Cell>();
		foreach (var candy in a)
		{
			score += candy.Cell.GetEstimatedScore();
			foreach (var neighbour in GameLogic.Neighbours4)
			{
				var newCell = The.gameLogic.GetCell(candy.Cell.column + neighbour.x, candy.Cell.row + neighbour.y);
				if (newCell != null)
				{
					if (newCell.candy == null || !a.Contains(newCell.candy))
					{
						if (!cellsMet.Contains(newCell))
						{
							cellsMet.Add(newCell);
							score += newCell.GetNeighbourEstimatedScore();
						}
					}
				}
			}
		}

		return score;
	}

	/// <summary>
	/// Plain burn: awards the normal-kill score when requested and kills at once, finishing in a
	/// single step.
	/// </summary>
	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		if (scores)
		{
			The.gameLogic.AddScoreNoMult(ScoresSetup.normalCandyKill, gameObject, GetColor());
		}

		Kill(true, comboId);
		yield break;
	}

	/// <summary>
	/// True when this candy plus its matching neighbours form at least 3 in a row or column, e.g.
	/// one match on each side horizontally gives 1 + 1 + 1 = 3.
	/// </summary>
	protected bool CanBurnWithColor(ColorKind color, bool checkReady)
	{
		int k1 = GetMaxLineSegment(color, 1, 0, checkReady), k2 = GetMaxLineSegment(color, -1, 0, checkReady);
		int k3 = GetMaxLineSegment(color, 0, 1, checkReady), k4 = GetMaxLineSegment(color, 0, -1, checkReady);
		int maxHorizontal = k1 + k2 + 1, maxVertical = k3 + k4 + 1;
		return maxHorizontal >= 3 || maxVertical >= 3;
	}

	/// <summary>
	/// Resolves a match around this candy. Unless forced, a candy that can still fall or is not
	/// ready does nothing yet.
	/// </summary>
	protected void CheckBurnPrivateWithColor(ColorKind color, bool forced)
	{
		if (!forced)
		{
			if (CanFallDown() || !Ready)
			{
				return;
			}
		}

		int k1 = GetMaxLineSegment(color, 1, 0, true), k2 = GetMaxLineSegment(color, -1, 0, true);
		int k3 = GetMaxLineSegment(color, 0, 1, true), k4 = GetMaxLineSegment(color, 0, -1, true);
		int maxHorizontal = k1 + k2 + 1, maxVertical = k3 + k4 + 1;
		if (maxHorizontal <= 2 && maxVertical <= 2)
		{
			return;
		}

		// A negative segment means an unready candy lies in the line, so the check is retried
		// later instead of burning a partial match.
		if (k1 < 0 || k2 < 0 || k3 < 0 || k4 < 0)
		{
			ScheduleCheckBurn();
			return;
		}

		// Looks up to three cells away in each of the four directions. Any candy whose shape ranks
		// higher is scheduled to check itself, and this candy retries later if it was outranked,
		// so the burn starts from the candy with the best shape, such as the crossing point of an
		// L or T.
		int burnEstimation = GetBurnEstimation(color);
		int maxEstimation = burnEstimation;
		for (int dist = 1; dist <= 3; dist++)
		{
			foreach (var neighbour in GameLogic.Neighbours4)
			{
				var candy = GetNeighbour(neighbour.x * dist, neighbour.y * dist) as BaseColorCandy;
				if (candy != null)
				{
					int curEst = candy.GetBurnEstimation(color);
					if (curEst > maxEstimation)
					{
						candy.ScheduleCheckBurn();
						maxEstimation = curEst;
					}
				}
			}
		}

		if (burnEstimation < maxEstimation)
		{
			ScheduleCheckBurn();
			return;
		}

		// One combo id ties together every burn this match triggers. A run of 5 or more also burns
		// the perpendicular arms with kill off, so this candy is killed only once, by the main
		// line. Two runs of 3 or 4 make a cross; otherwise a single line burns.
		int comboId = The.gameLogic.GenerateComboId();
		if (maxHorizontal >= 5)
		{
			if (maxVertical >= 3)
			{
				// The arms cover offsets -k4..-1 and 1..k3, leaving offset 0 to the main line.
				The.gameLogic.StartCoroutine(ActivateLine(0, 1, -k4, -1, color, false, comboId));
				The.gameLogic.StartCoroutine(ActivateLine(0, 1, 1, k3, color, false, comboId));
			}

			The.gameLogic.StartCoroutine(ActivateLine(1, 0, -k2, k1, color, true, comboId));
		}
		else if (maxVertical >= 5)
		{
			if (maxHorizontal >= 3)
			{
				The.gameLogic.StartCoroutine(ActivateLine(1, 0, -k2, -1, color, false, comboId));
				The.gameLogic.StartCoroutine(ActivateLine(1, 0, 1, k1, color, false, comboId));
			}

			The.gameLogic.StartCoroutine(ActivateLine(0, 1, -k4, k3, color, true, comboId));
		}
		else if (maxHorizontal >= 3 && maxVertical >= 3)
		{
			The.gameLogic.StartCoroutine(ActivateFantik(-k2, k1, -k4, k3, color, comboId));
		}
		else if (maxHorizontal >= 3)
		{
			The.gameLogic.StartCoroutine(ActivateLine(1, 0, -k2, k1, color, true, comboId));
		}
		else if (maxVertical >= 3)
		{
			The.gameLogic.StartCoroutine(ActivateLine(0, 1, -k4, k3, color, true, comboId));
		}
	}

	/// <summary>
	/// Ranks the shape this candy would complete in the given color: 5 for a run of five, 4 for a
	/// cross of two runs of at least three, 3 for a run of four, 1 for a run of three, and 0
	/// otherwise or when the color does not fit. A cross outranks a run of four, e.g. horizontal 3
	/// and vertical 4 give 4.
	/// </summary>
	protected int GetBurnEstimation(ColorKind color)
	{
		if (!FitColor(color))
		{
			return 0;
		}

		int k1 = GetMaxLineSegment(color, 1, 0, true), k2 = GetMaxLineSegment(color, -1, 0, true);
		int k3 = GetMaxLineSegment(color, 0, 1, true), k4 = GetMaxLineSegment(color, 0, -1, true);
		int maxHorizontal = k1 + k2 + 1, maxVertical = k3 + k4 + 1;
		if (maxHorizontal >= 5 || maxVertical >= 5)
		{
			return 5;
		}

		if (maxHorizontal >= 3 && maxVertical >= 3)
		{
			return 4;
		}

		if (maxHorizontal >= 4 || maxVertical >= 4)
		{
			return 3;
		}

		if (maxHorizontal >= 3 || maxVertical >= 3)
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Burns a cross: offsets x1..x2 on this candy's row and y1..y2 on its column, skipping y = 0
	/// so the centre is taken once. allCandies holds everything to burn and candies holds only the
	/// unlocked NormalCandy pieces, which are animated. possibleCells starts with this candy's own
	/// cell, so the new special candy lands there when it can.
	/// </summary>
	private IEnumerator ActivateFantik(int x1, int x2, int y1, int y2, ColorKind color, int comboId)
	{
		var possibleCells = new List<Cell>() {Cell};
		var candies = new List<CandyObject>();
		var allCandies = new List<CandyObject>();
		for (int x = x1; x <= x2; x++)
		{
			var candy = GetNeighbour(x, 0);
			if (candy != null)
				allCandies.Add(candy);
			if (candy is NormalCandy && !candy.IsLocked())
				candies.Add(candy);
			if (candy != null && candy != this)
				possibleCells.Add(candy.Cell);
		}

		for (int y = y1; y <= y2; y++)
		{
			if (y == 0)
				continue;
			var candy = GetNeighbour(0, y);
			if (candy != null)
				allCandies.Add(candy);
			if (candy is NormalCandy && !candy.IsLocked())
				candies.Add(candy);
			if (candy != null && candy != this)
				possibleCells.Add(candy.Cell);
		}

		// Every candy in the cross, this one included, is pre-killed and locked before
		// KillNeighbours runs, and stays locked for the whole merge animation.
		var t = new Timer(MergeTime);
		var flyTo = Cell;
		foreach (var candy in allCandies)
		{
			candy.PreKillCandy(comboId, true);
			candy.Lock();
		}

		The.gameLogic.KillNeighbours();
		while (!t.IsEnded())
		{
			foreach (var candy in candies)
			{
				if (candy != null && candy.Cell != null)
				{
					if (!candy.survivesCombo)
					{
						candy.transform.localPosition = Vector3.Lerp(candy.Cell.localPosition, flyTo.localPosition, GetMergeT(t));
					}
				}
			}

			yield return null;
		}

		foreach (var candy in allCandies)
		{
			if (candy != null)
			{
				candy.Unlock();
			}
		}

		// The other candies burn first. This candy burns after them, and then the fantik candy is
		// placed unless the color is None or Black.
		foreach (var candy in allCandies)
		{
			if (candy != null)
			{
				if (candy != this)
				{
					if (!candy.survivesCombo)
					{
						candy.BurnCoroutine(false, true, comboId);						
					}
				}
			}
		}

		BurnCoroutine(false, true, comboId);
		if (color != ColorKind.None && color != ColorKind.Black)
		{
			PerformAtAnyCell(possibleCells, cell => cell.AddFantikCandy(color));
		}

		The.gameLogic.AddScore(ScoresSetup.fantikCandyActivate, gameObject, GetColor());
	}

	/// <summary>
	/// Cubic ease-in for the merge: at half the time the candies have covered 0.5^3 = 0.125 of the
	/// way, speeding up toward the end.
	/// </summary>
	private static float GetMergeT(Timer t)
	{
		return (float)Math.Pow(t.GetCompletePercent(), 3);
	}

	/// <summary>
	/// Runs the action on the first non-null cell that is empty or holds a NormalCandy, in list
	/// order and at most once; if no cell qualifies, nothing happens.
	/// </summary>
	private void PerformAtAnyCell(List<Cell> possibleCells, Action<Cell> action)
	{
		foreach (var cell in possibleCells)
		{
			if (cell != null && (cell.candy == null || cell.candy is NormalCandy))
			{
				action(cell);
				return;
			}
		}
	}

	/// <summary>
	/// Burns offsets a..b along (dx, dy) from this candy. totalBurned counts the offsets, e.g. a =
	/// -2 and b = 1 give 4, and the merge animation toward this cell runs only from 4 up. This
	/// candy is locked first, so when offset 0 is in range the burn loop skips it; if kill is set,
	/// it burns last, after the reward is placed.
	/// </summary>
	private IEnumerator ActivateLine(int dx, int dy, int a, int b, ColorKind color, bool kill, int comboId)
	{
		Lock();
		int totalBurned = b - a + 1;
		Cell flyTo = totalBurned >= 4 ? Cell : null;
		var candies = new List<CandyObject>();
		for (int i = a; i <= b; i++)
		{
			var candy = GetNeighbour(dx * i, dy * i);
			if (candy != null && !candy.IsLocked() && candy is NormalCandy)
			{
				candies.Add(candy);
			}
		}

		PreKillCandy(comboId, true);
		foreach (var candy in candies)
		{
			candy.PreKillCandy(comboId, true);
		}

		The.gameLogic.KillNeighbours();
		if (flyTo != null)
		{
			foreach (var candy in candies)
			{
				candy.Lock();
			}

			var t = new Timer(MergeTime);
			while (!t.IsEnded())
			{
				foreach (var candy in candies)
				{
					if (candy != null && candy.Cell != null)
					{
						if (!candy.survivesCombo)
						{
							candy.transform.localPosition = Vector3.Lerp(candy.Cell.localPosition, flyTo.localPosition, GetMergeT(t));
						}
					}
				}

				yield return null;
			}

			foreach (var candy in candies)
			{
				if (candy != null)
				{
					candy.Unlock();
				}
			}
		}

		// The second pass reads the cells again after the animation; locked candies and those that
		// survive combos are left in place.
		var possibleCells = new List<Cell>() {Cell};
		for (int i = a; i <= b; i++)
		{
			var candy = GetNeighbour(dx * i, dy * i);
			if (candy != null)
			{
				possibleCells.Add(candy.Cell);
				if (!candy.IsLocked() && !candy.survivesCombo)
				{
					candy.BurnCoroutine(false, true, comboId);
				}
			}
		}

		// The reward follows the offset count: up to 3 scores this candy's own value, 4 places a
		// line candy oriented along the burned axis, and 5 or more places a mega candy. None and
		// Black colors get the score but no piece. A perpendicular arm passes only its own length,
		// e.g. 2.
		if (totalBurned <= 3)
		{
			The.gameLogic.AddScore(GetScore(), gameObject, GetColor());
		}
		else if (totalBurned == 4)
		{
			The.gameLogic.AddScore(ScoresSetup.lineCandyActivate, gameObject, GetColor());
			if (color != ColorKind.None && color != ColorKind.Black)
			{
				var orientation = dy == 0 ? LineCandyOrientation.Horizontal : LineCandyOrientation.Vertical;
				PerformAtAnyCell(possibleCells, cell => cell.AddLineCandy(color, orientation));
			}
		}
		else if (totalBurned >= 5)
		{
			The.gameLogic.AddScore(ScoresSetup.universalCandyActivate, gameObject, GetColor());
			if (color != ColorKind.None && color != ColorKind.Black)
			{
				PerformAtAnyCell(possibleCells, cell => cell.AddMegaCandy());
			}
		}

		// The unlock and the final burn are skipped if something already killed this candy during
		// the animation.
		if (!killed)
		{
			Unlock();
		}

		if (!killed && kill)
		{
			if (!survivesCombo)
			{
				BurnCoroutine(false, true, comboId);
			}
		}
	}

	public override bool CanPassWater()
	{
		return true;
	}
}
