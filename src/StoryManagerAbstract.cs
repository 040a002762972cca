using UnityEngine;

/// <summary>
/// The story of a scene: on entering the scene, runs the story event set for the player's progress in this zone.
/// </summary>
public abstract class StoryManagerAbstract : MonoBehaviour
{
	public StoryZone zone = StoryZone.Worldmap;

	protected virtual void Start()
	{
		if (StoryEventPresent(zone))
		{
			CheckTriggers(zone);
		}
	}

	protected virtual void CheckTriggers(StoryZone zone)
	{
		Debug.Log("Story event in " + zone);
	}

	protected abstract bool StoryEventPresent(StoryZone zone);
}
