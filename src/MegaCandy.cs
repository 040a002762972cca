/*
 * A colorless candy that clears by color. Swapped with a plain color candy, it burns every visible
 * candy of that color. Swapped with another mega candy, it burns every visible cell that is empty
 * or whose candy a mega may kill. Swapped with a line or fantik candy, it first turns the normal
 * candies of that color into that kind, then fires them. Burned by another effect, it clears a
 * random color. CanBurn returns false and CheckBurnPrivate does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MegaCandy : CandyObject
{
	private const float TransformTime = 0.4f;

	public void ManualStart(Cell cell, bool silent)
	{
		ManualStart(cell);
		if (!silent)
		{
			SoundUtils.PlaySound(SoundFxManager.instance.TransformToMegaGem, 1f);
		}
	}

	public override bool CanCombo(CandyObject b, bool checkReady)
	{
		return b is BaseColorCandy || b is MegaCandy;
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		if (!CanCombo(b, false))
		{
			return false;
		}

		int comboId = The.gameLogic.GenerateComboId();
		activatedThis = true;
		b.activationDisabled = true;
		SoundUtils.PlaySound(SoundFxManager.instance.electricZapSound, 1f);
		The.gameLogic.AddScore(ScoresSetup.universalCandyActivate, gameObject, GetColor());
		if (b is MegaCandy)
		{
			// The visible cells are copied into a new list before the loop, so burning cells
			// cannot change the collection being walked; empty cells are burned too.
			foreach (Cell cell in new List<Cell>(The.gameLogic.visibleCells))
			{
				if (cell.candy == null || cell.candy.CanBeKilledByMega())
				{
					ColorCandy.BurnCell(cell, comboId);
				}
			}
		}
		else if (b is LineCandy)
		{
			// The transform is started on gameLogic rather than on this candy, which is killed a
			// few lines below.
			The.gameLogic.StartCoroutine(TransformAndBurn(b.GetColor(), ItemKind.LineCandy, comboId));
		}
		else if (b is FantikCandy)
		{
			The.gameLogic.StartCoroutine(TransformAndBurn(b.GetColor(), ItemKind.Fantik, comboId));
		}
		else
		{
			BurnColor(b.GetColor(), comboId);
		}

		b.Kill(true, comboId);
		Kill(true, comboId);
		return true;
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		SoundUtils.PlaySound(SoundFxManager.instance.electricZapSound, 1f);
		The.gameLogic.AddScore(ScoresSetup.universalCandyActivate, gameObject, GetColor());
		// With no swap partner, the color to clear is picked at random by gameLogic.
		BurnColor(The.gameLogic.GetRandomColor(), comboId);
		Kill(true, comboId);
		yield break;
	}

	private void BurnColor(ColorKind color, int comboId)
	{
		foreach (Cell cell in new List<Cell>(The.gameLogic.visibleCells))
		{
			BaseColorCandy candy = cell.candy as BaseColorCandy;
			if (candy != null && candy.FitColor(color) && candy.CanBeKilledByMega())
			{
				ColorCandy.BurnCell(cell, comboId);
			}
		}
	}

	private static IEnumerator TransformAndBurn(ColorKind color, ItemKind kind, int comboId)
	{
		var candies = new List<CandyObject>();
		foreach (Cell cell in new List<Cell>(The.gameLogic.visibleCells))
		{
			NormalCandy candy = cell.candy as NormalCandy;
			// Only unlocked normal candies of that color in burnable cells are turned. The old
			// candy is killed silently and the new special is added silently. The new one is then
			// locked and collected for the wait.
			if (candy != null && candy.FitColor(color) && cell.CanBurnCandy() && !candy.IsLocked())
			{
				candy.KillSilent(true, false);
				if (kind == ItemKind.LineCandy)
				{
					cell.AddLineCandy(color, null, null, true);
				}
				else
				{
					cell.AddFantikCandy(color, null, true);
				}

				if (cell.candy != null)
				{
					cell.candy.Lock();
					candies.Add(cell.candy);
				}
			}
		}

		// After TransformTime (0.4 s) all the new candies are unlocked first, then each one fires;
		// the null and killed checks skip candies that an earlier burn in this loop already
		// removed.
		yield return new WaitForSeconds(TransformTime);
		foreach (var candy in candies)
		{
			candy.Unlock();
		}

		foreach (var candy in candies)
		{
			if (candy != null && !candy.killed)
			{
				candy.BurnCoroutine(true, false, comboId);
			}
		}
	}

	public override bool CanBurn()
	{
		return false;
	}

	public override void CheckBurnPrivate(bool forced)
	{
	}

	public override ItemKind GetKind()
	{
		return ItemKind.Mega;
	}

	public override ColorKind GetColor()
	{
		return ColorKind.None;
	}

	public override bool CanPassWater()
	{
		return true;
	}

	protected override bool CanExplodeInternal()
	{
		return true;
	}
}
