/*
 * A candy with one color, set at start. The color drives matching, the burn checks and which line
 * of candies burns with it.
 */
using System.Collections.Generic;

public abstract class ColorCandy : BaseColorCandy
{
	internal ColorKind Color;

	public void ManualStart(Cell cell, ColorKind color)
	{
		Color = color;
		ManualStart(cell);
	}

	public override ColorKind GetColor()
	{
		return Color;
	}

	public override bool FitColor(ColorKind checkColor)
	{
		return Color == checkColor;
	}

	protected override bool CanBurnLine(bool checkReady)
	{
		return CanBurnWithColor(Color, checkReady);
	}

	protected override int GetBurnLineLength(bool checkReady)
	{
		// The longest line of the color plus this candy, so a max line of 2 gives 3.
		return GetMaxLine(Color, checkReady) + 1;
	}

	protected override List<CandyObject> GetBurnAffectedCandies()
	{
		// The line's candies plus this one, which matches the length above.
		var candies = GetMaxLineCandies(Color, false);
		candies.Add(this);
		return candies;
	}

	public override bool CanBurn()
	{
		return CanBurnWithColor(Color, false);
	}

	public override void CheckBurnPrivate(bool forced)
	{
		CheckBurnPrivateWithColor(Color, forced);
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		return false;
	}

	public override int GetScore()
	{
		return ScoresSetup.normalCandyKill;
	}

	internal static void BurnCell(Cell cell, int comboId)
	{
		// Null or hidden cells are skipped.
		if (cell == null || !cell.IsVisible())
		{
			return;
		}

		// An empty cell, or one whose candy can't burn, has its content cleared instead.
		if (cell.candy != null && cell.CanBurnCandy())
		{
			cell.candy.BurnCoroutine(true, false, comboId);
		}
		else
		{
			cell.ClearContent(comboId);
		}
	}
}
