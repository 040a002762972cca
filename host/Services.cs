// The objects that live through the whole run, made once in the Loader scene: the GUI settings with the popups' prefabs, the global setup.
using UnityEngine;

public static partial class SceneBuilder
{
	static void Services()
	{
		GameObject services = Root("GuiSettings", typeof(GuiSettings), typeof(GlobalSetup));
	}

	static void Game() { Cameras(); }
	static void WorldMap() { Cameras(); }
	static void Editor() { Cameras(); }
}
