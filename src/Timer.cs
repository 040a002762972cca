/*
 * Counts a duration of game time from construction; GetTime can be overridden, and a zero or
 * negative duration reports complete at once.
 */
using UnityEngine;

public class Timer
{
	private float startTime;
	private float duration;

	public Timer() : this(0f)
	{
	}

	public Timer(float duration)
	{
		this.duration = duration;
		startTime = GetTime();
	}

	protected virtual float GetTime()
	{
		return Time.time;
	}

	public bool IsEnded()
	{
		return GetTime() >= startTime + duration;
	}

	public float GetCompletePercent()
	{
		if (duration <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01((GetTime() - startTime) / duration);
	}
}
