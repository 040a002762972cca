/*
 * A candy that cannot be burned, combined or triggered by a swap, and is passed by water and mega
 * blasts alike. It carries a color chosen at start and scores the harvest collect amount.
 */
using System.Collections;

public class HarvestCandy : CandyObject
{
	private ColorKind color;

	public void ManualStart(Cell cell, ColorKind color)
	{
		// The color is stored before the cell start runs, so GetColor already returns it during
		// that call.
		this.color = color;
		ManualStart(cell);
	}

	public override bool CanCombo(CandyObject b, bool checkReady)
	{
		return false;
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		return false;
	}

	// a harvest is not destroyed, it is collected (see CandyObject.CheckHarvest)
	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		// The coroutine clears the activation flag and ends at once, so a burn request removes
		// nothing.
		activatedThis = false;
		yield break;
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
		return ItemKind.Harvest;
	}

	public override ColorKind GetColor()
	{
		return color;
	}

	public override bool CanPassWater()
	{
		return true;
	}

	public override bool CanBeKilledByMega()
	{
		return false;
	}

	public override int GetScore()
	{
		return ScoresSetup.harvestCandyCollect;
	}
}
