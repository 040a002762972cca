using UnityEngine;

/// <summary>
/// An object a story event puts on the map, some milliseconds after the one before it.
/// </summary>
[System.Serializable]
public class StoryGameObjectsToSpawn
{
	public int delayMS;
	public GameObject prefab;
	public Vector3 position;
}
