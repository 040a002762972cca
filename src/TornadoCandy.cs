/*
 * A tornado obstacle whose wait, in moves, comes from its cell's lives. Each move counts the wait
 * down, and at zero it flies onto a random neighbouring normal candy, destroying it, then waits
 * the full count again.
 */
using System.Collections.Generic;
using UnityEngine;

public class TornadoCandy : Obstacle
{
	internal int skipMovesLeft;
	private int skipMoves;
	private int lastMoveFrame = -1;

	public void ManualStart(Cell cell)
	{
		skipMoves = cell.cellConfig.lives;
		skipMovesLeft = skipMoves;
		ManualStart(cell, ItemKind.Tornado);
	}

	// after its skipped moves the tornado goes to a neighbour cell and takes the candy there
	public override void AfterMove()
	{
		// Only the first call in a frame counts, so repeated calls within one frame use up at most
		// one skipped move.
		if (lastMoveFrame == Time.frameCount || killed)
		{
			return;
		}

		lastMoveFrame = Time.frameCount;
		if (skipMovesLeft > 0)
		{
			skipMovesLeft--;
			return;
		}

		var cells = new List<Cell>();
		foreach (GameLogic.XY n in GameLogic.Neighbours4)
		{
			Cell cell = Cell.GetNeighbourCell(n.x, n.y);
			if (cell != null && cell.IsVisible() && !cell.IsCandyProtected() && cell.candy is NormalCandy && !cell.candy.IsLocked())
			{
				cells.Add(cell);
			}
		}

		if (cells.Count == 0)
		{
			return;
		}

		Cell target = cells[The.gameLogic.RandomRange(0, cells.Count)];
		target.candy.KillSilent(true, true);
		MoveToCell(target, null, MovementKind.Fly);
		skipMovesLeft = skipMoves;
	}
}
