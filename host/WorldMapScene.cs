// The WorldMap scene: the campaigns' level buttons, requirements and story.
using UnityEngine;

public static partial class SceneBuilder
{
	static void WorldMap()
	{
		Cameras();
	}

	static void MapPopups(GuiSettings settings)
	{
	}
}
