// Sound, music, volume, quality and language; screen fitting and skins.
using UnityEngine;

public static partial class SceneBuilder
{
	static void SettingsServices(GameObject services)
	{
	}
}
