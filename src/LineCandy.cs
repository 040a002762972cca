/*
 * A line candy of one color and orientation. Burned, it clears its whole row or column. Swapped
 * with another line candy it clears both its row and column. Swapped with a fantik candy it clears
 * three rows and three columns centred on it. Fit accepts a target that asks for either the
 * general LineCandy kind or the orientation-specific kind.
 */
using System.Collections;

public class LineCandy : ColorCandy
{
	internal LineCandyOrientation orientation;

	public void ManualStart(Cell cell, ColorKind color, LineCandyOrientation orientation, bool silent)
	{
		this.orientation = orientation;
		ManualStart(cell, color);
		// silent only turns off the transform sound; the candy is set up the same either way.
		if (!silent)
		{
			SoundUtils.PlaySound(SoundFxManager.instance.TransformToLine, 1f);
		}
	}

	public override ItemKind GetKind()
	{
		return ItemKind.LineCandy;
	}

	public override ItemKind GetPreciseKind()
	{
		return orientation == LineCandyOrientation.Horizontal ? ItemKind.LineHorizontal : ItemKind.LineVertical;
	}

	public override bool Fit(ItemCount target)
	{
		return FitAs(GetKind(), target) || FitAs(GetPreciseKind(), target);
	}

	protected override bool CanExplodeInternal()
	{
		return true;
	}

	public override bool CanCombo(CandyObject b, bool checkReady)
	{
		if (b is LineCandy || b is FantikCandy)
		{
			return true;
		}

		return base.CanCombo(b, checkReady);
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		if (!(b is LineCandy) && !(b is FantikCandy))
		{
			return false;
		}

		// Every line fired and both kills of this swap share one comboId.
		int comboId = The.gameLogic.GenerateComboId();
		activatedThis = true;
		b.activationDisabled = true;
		if (b is LineCandy)
		{
			Fire(LineCandyOrientation.Horizontal, 0, comboId);
			Fire(LineCandyOrientation.Vertical, 0, comboId);
		}
		else
		{
			// With shift running from -1 to 1, the fantik combo fires three adjacent rows and
			// three adjacent columns; at row 4, column 2 it clears rows 3 to 5 and columns 1 to 3.
			for (int shift = -1; shift <= 1; shift++)
			{
				Fire(LineCandyOrientation.Horizontal, shift, comboId);
				Fire(LineCandyOrientation.Vertical, shift, comboId);
			}
		}

		The.gameLogic.AddScore(ScoresSetup.lineCandyActivate, gameObject, GetColor());
		b.Kill(true, comboId);
		Kill(true, comboId);
		return true;
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		Fire(orientation, 0, comboId);
		The.gameLogic.AddScore(ScoresSetup.lineCandyActivate, gameObject, GetColor());
		Kill(true, comboId);
		yield break;
	}

	private void Fire(LineCandyOrientation lineOrientation, int shift, int comboId)
	{
		bool horizontal = lineOrientation == LineCandyOrientation.Horizontal;
		// A horizontal fire shifts the row and keeps the column, a vertical one the reverse; a
		// shifted line that falls off the board is skipped, so a candy on the edge fires fewer
		// lines.
		int column = horizontal ? Cell.column : Cell.column + shift;
		int row = horizontal ? Cell.row + shift : Cell.row;
		if (row < 0 || row >= The.level.numberOfRows || column < 0 || column >= The.level.numberOfColumns)
		{
			return;
		}

		// IsLineEffectAllowed gates only the zap sound here; the cells of the line are burned
		// either way.
		if (The.gameLogic.IsLineEffectAllowed(column, row, lineOrientation))
		{
			SoundUtils.PlaySound(SoundFxManager.instance.electricZapSound, 1f);
		}

		int count = horizontal ? The.level.numberOfColumns : The.level.numberOfRows;
		for (int i = 0; i < count; i++)
		{
			Cell cell = horizontal ? The.gameLogic.GetCell(i, row) : The.gameLogic.GetCell(column, i);
			// The candy's own cell is skipped so the line does not burn the candy that fired it;
			// that candy is removed by its own Kill.
			if (cell != Cell)
			{
				BurnCell(cell, comboId);
			}
		}
	}
}
