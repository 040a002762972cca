/*
 * A candy that blows up the cells around its own. Burnt, it clears its ring of neighbours. Swapped
 * with another of its kind, both candies go and a wider square is cleared. Each blast plays a
 * sound and adds the candy's score once, then burns every cell in range.
 */
using System.Collections;

public class FantikCandy : ColorCandy
{
	public void ManualStart(Cell cell, ColorKind color, bool silent)
	{
		ManualStart(cell, color);
		if (!silent)
		{
			SoundUtils.PlaySound(SoundFxManager.instance.TransformToFantik, 1f);
		}
	}

	public override ItemKind GetKind()
	{
		return ItemKind.Fantik;
	}

	protected override bool CanExplodeInternal()
	{
		return true;
	}

	public override int GetScore()
	{
		return ScoresSetup.fantikCandyKill;
	}

	public override bool CanCombo(CandyObject b, bool checkReady)
	{
		if (b is FantikCandy || b is LineCandy)
		{
			return true;
		}

		return base.CanCombo(b, checkReady);
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		// fantik with line is fired by the line candy
		if (!(b is FantikCandy))
		{
			return false;
		}

		int comboId = The.gameLogic.GenerateComboId();
		activatedThis = true;
		b.activationDisabled = true;
		Explode(2, comboId);
		b.Kill(true, comboId);
		Kill(true, comboId);
		return true;
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		Explode(1, comboId);
		Kill(true, comboId);
		yield break;
	}

	private void Explode(int radius, int comboId)
	{
		SoundUtils.PlaySound(SoundFxManager.instance.fantikExplodeSound, 1f);
		The.gameLogic.AddScore(ScoresSetup.fantikCandyKill, gameObject, GetColor());
		// Radius 1 covers the 3 by 3 square and radius 2 the 5 by 5. The centre is skipped, so 8
		// or 24 cells are burnt.
		for (int dx = -radius; dx <= radius; dx++)
		{
			for (int dy = -radius; dy <= radius; dy++)
			{
				if (dx != 0 || dy != 0)
				{
					BurnCell(The.gameLogic.GetCell(Cell.column + dx, Cell.row + dy), comboId);
				}
			}
		}
	}
}
