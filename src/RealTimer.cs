/*
 * Times by Time.realtimeSinceStartup, which Time.timeScale does not slow.
 */
using UnityEngine;

public class RealTimer : Timer
{
	public RealTimer(float duration) : base(duration)
	{
	}

	protected override float GetTime()
	{
		return Time.realtimeSinceStartup;
	}
}
