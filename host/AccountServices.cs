// The services that talk to the game's server and the store: the payment service, authorization, saves, statistics, the shop.
using UnityEngine;

public static partial class SceneBuilder
{
	static void AccountServices(GameObject services)
	{
	}
}
