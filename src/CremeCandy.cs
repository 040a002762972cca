/*
 * The creme obstacle counts in the game's creme total while alive. Each combo strips it at most
 * once, scoring and then removing a layer, which by default kills it.
 */
using System.Collections.Generic;

public class CremeCandy : Obstacle
{
	private List<int> combos = new List<int>();

	public void ManualStart(Cell cell, ItemKind kind)
	{
		base.ManualStart(cell, kind);
		The.gameLogic.TotalNoOfCreme++;
	}

	public override void OnNeighbourKilled(int comboId)
	{
		if (WillBeKilled() || combos.Contains(comboId))
		{
			return;
		}

		// Remembers the combo, so several neighbours killed in one combo cost only one layer.
		combos.Add(comboId);
		SoundUtils.PlaySound(SoundFxManager.instance.CremeDestroyed, 1f);
		The.gameLogic.AddScoreNoMult(ScoresSetup.cremeStateKill, gameObject, GetColor());
		RemoveLayer(comboId);
	}

	protected virtual void RemoveLayer(int comboId)
	{
		Kill(false, comboId);
	}

	public override void KillSilent(bool stopCoroutines, bool effect)
	{
		// Only the first kill lowers the total, so a repeated kill can't count twice.
		if (!killed)
		{
			The.gameLogic.TotalNoOfCreme--;
		}

		base.KillSilent(stopCoroutines, effect);
	}
}
