/*
 * Keeps the latest awakened instance, with its tutorial screen, reachable statically.
 */
using UnityEngine;

public abstract class GamePrefabsAbstract : MonoBehaviour
{
	public static GamePrefabsAbstract instanceAbstract;

	public TutorialScreen tutorialScreen;

	protected virtual void Awake()
	{
		instanceAbstract = this;
	}
}
