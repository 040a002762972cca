/*
 * Chocolate obstacles keep a static list of live pieces. Each piece is added on start and removed
 * when killed silently. EatNeighnour uses that list plus every chocolate generator to turn one
 * random nearby normal candy into chocolate. A neighbour's kill destroys a chocolate with score
 * and sound, unless it is already about to die.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chocolate : Obstacle
{
	public static List<Chocolate> Instances = new List<Chocolate>();

	public void ManualStart(Cell cell)
	{
		ManualStart(cell, ItemKind.Chocolate);
		Instances.Add(this);
	}

	// chooses the look of the chocolate
	public void SpawnColor(int color)
	{
		SpriteRenderer render = GetComponentInChildren<SpriteRenderer>();
		// A color out of range keeps the current sprite.
		if (render != null && sprites != null && color >= 0 && color < sprites.Count)
		{
			render.sprite = sprites[color];
		}
	}

	public override void OnNeighbourKilled(int comboId)
	{
		if (WillBeKilled())
		{
			return;
		}

		The.gameLogic.anyChocolateKilled = true;
		SoundUtils.PlaySound(SoundFxManager.instance.ChocolateDestoryed, 1f);
		The.gameLogic.AddScoreNoMult(ScoresSetup.chocolateKill, gameObject, GetColor());
		Kill(false, comboId);
	}

	public override void KillSilent(bool stopCoroutines, bool effect)
	{
		// Removed from the list so later spreads no longer start from it.
		Instances.Remove(this);
		base.KillSilent(stopCoroutines, effect);
	}

	// the chocolate (or a chocolate generator) takes one normal candy beside it
	public static void EatNeighnour()
	{
		// A copy, so adding the generators leaves Instances untouched.
		var sources = new List<CandyObject>(Instances);
		foreach (ChocolateGenerator generator in FindObjectsOfType(typeof(ChocolateGenerator)))
		{
			sources.Add(generator);
		}

		var victims = new List<Cell>();
		foreach (CandyObject source in sources)
		{
			if (source.killed || source.Cell == null || !source.Cell.IsVisible())
			{
				continue;
			}

			foreach (GameLogic.XY n in GameLogic.Neighbours4)
			{
				Cell cell = source.Cell.GetNeighbourCell(n.x, n.y);
				// A candidate must be visible and unprotected, and hold a movable, unlocked normal
				// candy. It is counted once, so a cell beside two sources gets no extra chance.
				if (cell != null && cell.IsVisible() && !cell.IsCandyProtected() && !victims.Contains(cell)
					&& cell.candy is NormalCandy && cell.candy.CanMove() && !cell.candy.IsLocked())
				{
					victims.Add(cell);
				}
			}
		}

		if (victims.Count == 0)
		{
			return;
		}

		// Only one cell per call turns to chocolate, picked from the candidates of all sources
		// together.
		Cell victim = victims[The.gameLogic.RandomRange(0, victims.Count)];
		victim.candy.KillSilent(true, true);
		victim.AddChocolate();
		SoundUtils.PlaySound(SoundFxManager.instance.ChocolateSpawn, 1f);
	}
}
