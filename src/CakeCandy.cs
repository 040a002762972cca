/*
 * A 2x2 obstacle with eight lives that loses one per combo touching it and switches to the next
 * damage stage each time. Its own cell and the cells at column+1, row+1 and both all reference
 * this one object, and they are cleared before it is killed. A global cake counter goes up at
 * start and down in KillSilent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CakeCandy : Obstacle
{
	internal int lives;
	public bool animated;

	private const int MaxLives = 8;

	private List<int> combos = new List<int>();

	public void ManualStart(Cell cell)
	{
		base.ManualStart(cell);
		SetSecondaryCells(this);
		if (!animated)
		{
			// Without animation, every child renderer is hidden except the first, which shows the
			// undamaged stage.
			foreach (Transform child in transform)
			{
				child.gameObject.GetComponent<Renderer>().enabled = false;
			}
			transform.GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
		}

		lives = MaxLives;
		The.gameLogic.TotalNoOfCakes++;
	}

	private void SetSecondaryCells(CandyObject candy)
	{
		The.gameLogic.GetCell(Cell.column + 1, Cell.row).candy = candy;
		The.gameLogic.GetCell(Cell.column + 1, Cell.row + 1).candy = candy;
		The.gameLogic.GetCell(Cell.column, Cell.row + 1).candy = candy;
	}

	public override bool SuitableForMovingJelly()
	{
		return false;
	}

	public override bool CanPassWater()
	{
		return true;
	}

	protected override IEnumerator BurnPrivate(bool scores, bool lineBurn, int comboId)
	{
		OnNeighbourKilled(comboId);
		activatedThis = false;
		yield break;
	}

	public override void OnNeighbourKilled(int comboId)
	{
		SoundUtils.PlaySound(SoundFxManager.instance.CakeDestroyed, 1f);
		// Each combo id damages the cake at most once, although the sound plays every time.
		if (combos.Contains(comboId))
			return;
		combos.Add(comboId);
		lives--;
		if (lives > 0)
		{
			if (animated)
			{
				// Children are stages in damage order: going from 8 to 7 lives hides child 0 and
				// shows child 1, so children 0 to 7 must exist.
				transform.GetChild(MaxLives - lives - 1).gameObject.SetActive(false);
				transform.GetChild(MaxLives - lives).gameObject.SetActive(true);
			}
			else
			{
				transform.GetChild(MaxLives - lives - 1).gameObject.GetComponent<Renderer>().enabled = false;
				transform.GetChild(MaxLives - lives).gameObject.GetComponent<Renderer>().enabled = true;
			}
			The.gameLogic.AddScoreNoMult(ScoresSetup.cakeCandyHurt, gameObject, GetColor());
		}
		else
		{
			SetSecondaryCells(null);
			CandyKill(true, false, true, comboId, false);
			The.gameLogic.AddScoreNoMult(ScoresSetup.cakeCandyKill, gameObject, GetColor());
		}
	}

	public override ItemKind GetKind()
	{
		return ItemKind.Cake;
	}

	public override int GetEstimatedScore()
	{
		return 1000;
	}

	public override int GetScore()
	{
		// Score still obtainable: one hurt score per remaining life plus the kill score.
		return ScoresSetup.cakeCandyHurt * lives + ScoresSetup.cakeCandyKill;
	}

	public override void KillSilent(bool stopCoroutines, bool effect)
	{
		The.gameLogic.TotalNoOfCakes--;
		base.KillSilent(stopCoroutines, effect);
	}

	protected override void KillEffect()
	{
		StopAnimating();
		// The kill effect plays only once. It uses the Animator's Destroy trigger when present,
		// otherwise it scales to zero over 2 seconds, matching the delay before
		// RemoveSpriteRenderer.
		if (killEffectPlayed)
		{
			return;
		}

		killEffectPlayed = true;
		var anim = GetComponent<Animator>();
		if(anim)
		{
			anim.SetTrigger("Destroy");
		}
		else
		{
			iTween.ScaleTo(gameObject, Vector3.zero, 2.0f);
		}
		Invoke("RemoveSpriteRenderer", 2.0f);
		if(GamePrefabs.instance.cakeParticles != null)
			Instantiate(GamePrefabs.instance.cakeParticles, transform.position, Quaternion.identity);

	}

}
