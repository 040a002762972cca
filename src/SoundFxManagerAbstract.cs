/*
 * Base sound manager giving the clips for the first, second and third star.
 */
using UnityEngine;

public abstract class SoundFxManagerAbstract : MonoBehaviour, ISoundFxManager
{
	protected virtual void Awake()
	{
	}

	public abstract AudioClip GetGotStar1();

	public abstract AudioClip GetGotStar2();

	public abstract AudioClip GetGotStar3();
}
