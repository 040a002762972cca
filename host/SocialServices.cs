// The parts of the run for leaderboards, achievements and partner login.
using UnityEngine;

public static partial class SceneBuilder
{
	static void SocialServices(GameObject services)
	{
	}
}
