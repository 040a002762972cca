/*
 * Base for jelly contents that keeps the game's jelly count: starting adds one, and killing plays
 * a sound, scores, subtracts one and spawns particles.
 */
using UnityEngine;

public abstract class AbstractJelly : CellContent {

	public override void ManualStart (Cell cell1)
	{
		base.ManualStart (cell1);
		The.gameLogic.TotalNoOfJellies++;		
	}

	public override void Kill ()
	{
        SoundUtils.PlaySound(SoundFxManager.instance.JellyDestoryed);
		The.gameLogic.AddScoreNoMult(ScoresSetup.jellyKill, gameObject, ColorKind.None);
		The.gameLogic.TotalNoOfJellies--;
		Instantiate(GamePrefabs.instance.jellyParticles, this.transform.position, Quaternion.identity);
		// Runs last, since the base kill destroys this object.
		base.Kill ();
	}
}
