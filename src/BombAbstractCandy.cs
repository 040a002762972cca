/*
 * Shared setup for bomb candies, which have two alternative visual states, each made of a particle
 * system and a rotation tween, with particle size scaled to the board's fitting scale at start.
 */
using UnityEngine;

public abstract class BombAbstractCandy : ColorCandy
{
	public ParticleSystem Level1Particles;
	public TweenRotation Level1TweenRotation;
	public ParticleSystem Level2Particles;
	public TweenRotation Level2TweenRotation;

	/// <summary>
	/// This stays 0 until the first SetLevel call, so the SetLevel1 call in ManualStart always
	/// applies.
	/// </summary>
	private int currentLevel;

	protected void ManualStart(Cell cell, ColorKind color)
	{
		base.ManualStart(cell, color);

		SetParticleSize();
		SetLevel1();
	}

	/// <summary>
	/// Multiplies the particles' start size by the board scale, or by 1 with a warning when the
	/// board or scaler is missing; repeated calls compound the scaling.
	/// </summary>
	private void SetParticleSize()
	{
		float scaleFactor = 1;
		if (Board.Instance != null && Board.Instance.Scaler != null)
		{
			scaleFactor = Board.Instance.Scaler.GetFittingScale();
		}
		else
		{
			Debug.LogWarning("Instance of Board or Scaler is null!");
		}

		if (Level1Particles != null)
		{
			Level1Particles.startSize *= scaleFactor;
		}

		if (Level2Particles != null)
		{
			Level2Particles.startSize *= scaleFactor;
		}
	}

	/// <summary>
	/// Switches to the first visual state, enabling its particles and tween and disabling the
	/// second state's; it does nothing if already at level 1. Missing references are skipped.
	/// </summary>
	protected void SetLevel1()
	{
		if (currentLevel != 1)
		{
			if (Level1Particles != null)
			{
				Level1Particles.gameObject.SetActive(true);
			}
			if (Level1TweenRotation != null)
			{
				Level1TweenRotation.enabled = true;
			}
			if (Level2Particles != null)
			{
				Level2Particles.gameObject.SetActive(false);
			}
			if (Level2TweenRotation != null)
			{
				Level2TweenRotation.enabled = false;
			}
			currentLevel = 1;
		}
	}

	protected void SetLevel2()
	{
		if (currentLevel != 2)
		{
			if (Level1Particles != null)
			{
				Level1Particles.gameObject.SetActive(false);
			}
			if (Level1TweenRotation != null)
			{
				Level1TweenRotation.enabled = false;
			}
			if (Level2Particles != null)
			{
				Level2Particles.gameObject.SetActive(true);
			}
			if (Level2TweenRotation != null)
			{
				Level2TweenRotation.enabled = true;
			}
			currentLevel = 2;
		}
	}
}
