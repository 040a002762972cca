/// <summary>
/// A falling blocker that, when killed, scores as a bonus candy, adds value of its booster to the
/// temporary boosters and redraws the booster buttons. Its estimate is a fixed 100 points.
/// </summary>
public class ColorlessBonusCandy : DummyCandy
{
	private SpellKind booster;
	private int value;

	public void ManualStart(Cell cell, CellConfig initialConfig, ItemKind type, SpellKind booster, int value)
	{
		this.booster = booster;
		this.value = value;
		ManualStart(cell, type);
	}

	public override void Kill(bool killNeighbours, int? comboId = null, bool killJelly = true)
	{
		base.Kill(killNeighbours, comboId, killJelly);
		The.gameLogic.AddScoreNoMult(ScoresSetup.bonusCandyKill, gameObject, GetColor());
		GlobalLogic.AddTempBooster(booster, value);
		BoosterPanel.UpdateBoosterButtons();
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
