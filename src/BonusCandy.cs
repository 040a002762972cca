/*
 * A normal candy that grants a bonus when killed, extra time or extra moves by the stored value,
 * plus a fixed bonus score.
 */
using System.Collections;

public class BonusCandy : NormalCandy
{
	private ItemKind type;
	private int value;

	public void ManualStart(Cell cell, ColorKind color, CellConfig initialConfig, ItemKind type, int value)
	{
		// Type and value are stored before the base setup runs.
		this.value = value;
		this.type = type;
		ManualStart(cell, color, initialConfig);
	}

	public override ItemKind GetKind()
	{
		return type;
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		Kill(true, comboId);
		yield break;
	}

	public override void Kill(bool killNeighbours, int? comboId = null, bool killJelly = true)
	{
		base.Kill(killNeighbours, comboId, killJelly);
		The.gameLogic.AddScoreNoMult(ScoresSetup.bonusCandyKill, gameObject, GetColor());
		// Kinds other than BonusTime and BonusTurn only add the score.
		switch (type)
		{
			case ItemKind.BonusTime:
				The.gameLogic.AddTime(value);
				break;
			case ItemKind.BonusTurn:
				The.gameLogic.AddMoves(value);
				break;
		}
	}

	public override int GetEstimatedScore()
	{
		return 100;
	}

	public override int GetScore()
	{
		return ScoresSetup.bonusCandyKill;
	}
}
