// The Editor scene: the level editor.
using UnityEngine;

public static partial class SceneBuilder
{
	static void Editor()
	{
		Cameras();
	}
}
