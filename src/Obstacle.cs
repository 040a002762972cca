/*
 * A fixed, colorless board item of a set kind. It cannot move, combo or swap-activate, and CanBurn
 * is false. It is killed without scores when a neighbour is killed or when a burn reaches it.
 */
using System.Collections;

public abstract class Obstacle : CandyObject
{
	protected ItemKind kind;

	public void ManualStart(Cell cell, ItemKind kind)
	{
		this.kind = kind;
		ManualStart(cell);
	}

	public override ItemKind GetKind()
	{
		return kind;
	}

	public override ColorKind GetColor()
	{
		return ColorKind.None;
	}

	public override bool CanMoveInternal()
	{
		return false;
	}

	public override bool CanCombo(CandyObject b, bool checkReady)
	{
		return false;
	}

	protected override bool ActivateOnSwapPrivate(CandyObject b)
	{
		return false;
	}

	public override bool CanBurn()
	{
		return false;
	}

	public override void CheckBurnPrivate(bool forced)
	{
	}

	public override bool CanPassWater()
	{
		return false;
	}

	// an obstacle is hit by a match beside it and by special candies
	public override void OnNeighbourKilled(int comboId)
	{
		// Skips the kill when the obstacle is already marked to be killed.
		if (WillBeKilled())
		{
			return;
		}

		Kill(false, comboId);
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		OnNeighbourKilled(comboId);
		activatedThis = false;
		yield break;
	}
}
