/*
 * A candy that fits every color and has no swap effect. For line checks and burns it picks, among
 * all colors but None, the one that gives the longest line or the highest burn estimation. It then
 * runs the inherited color logic with that color. Its own reported color is always Black.
 */
using System;
using System.Collections.Generic;

public class JokerCandy : BaseColorCandy
{
	// the joker fits any color; a line of jokers only burns as black
	private ColorKind GetBestColor(bool checkReady)
	{
		// Black is both the starting value and the tie winner, because a color replaces it only
		// with a strictly longer line. With lines Black 2, Red 3 and Blue 3, the first of Red and
		// Blue in enum order wins.
		ColorKind best = ColorKind.Black;
		int bestLine = GetMaxLine(best, checkReady);
		foreach (ColorKind color in Enum.GetValues(typeof(ColorKind)))
		{
			if (color != ColorKind.None)
			{
				int line = GetMaxLine(color, checkReady);
				if (line > bestLine)
				{
					best = color;
					bestLine = line;
				}
			}
		}

		return best;
	}

	protected override bool CanBurnLine(bool checkReady)
	{
		return CanBurnWithColor(GetBestColor(checkReady), checkReady);
	}

	protected override int GetBurnLineLength(bool checkReady)
	{
		// The +1 counts this joker on top of the line, just as GetBurnAffectedCandies appends this
		// to the line's candies.
		return GetMaxLine(GetBestColor(checkReady), checkReady) + 1;
	}

	protected override List<CandyObject> GetBurnAffectedCandies()
	{
		var candies = GetMaxLineCandies(GetBestColor(false), false);
		candies.Add(this);
		return candies;
	}

	public override bool FitColor(ColorKind checkColor)
	{
		return true;
	}

	public override bool CanBurn()
	{
		return CanBurnLine(false);
	}

	public override void CheckBurnPrivate(bool forced)
	{
		// Black wins ties here too: another color is taken only when its estimation is strictly
		// greater than the best so far.
		ColorKind best = ColorKind.Black;
		int bestEstimation = GetBurnEstimation(best);
		foreach (ColorKind color in Enum.GetValues(typeof(ColorKind)))
		{
			if (color != ColorKind.None)
			{
				int estimation = GetBurnEstimation(color);
				if (estimation > bestEstimation)
				{
					best = color;
					bestEstimation = estimation;
				}
			}
		}

		CheckBurnPrivateWithColor(best, forced);
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		return false;
	}

	public override ItemKind GetKind()
	{
		return ItemKind.Joker;
	}

	public override ColorKind GetColor()
	{
		return ColorKind.Black;
	}

	public override int GetScore()
	{
		return ScoresSetup.normalCandyKill;
	}
}
