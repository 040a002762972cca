// The parts of the run for daily, one-time and VIP bonuses, events, scheduled tasks and rewarded video ads.
using UnityEngine;

public static partial class SceneBuilder
{
	static void BonusServices(GameObject services)
	{
	}
}
