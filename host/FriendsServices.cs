// The parts of the run for friends, gifts and invitations: their popups and what they need alive.
using UnityEngine;

public static partial class SceneBuilder
{
	static void FriendsServices(GameObject services)
	{
	}
}
