/*
 * Holds the audio clips assigned in the inspector and exposes them through a static instance,
 * which MovingJelly and WaterFlow use to reach their clips. Awake overwrites instance every time,
 * so the copy that woke last is the one referenced.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundFxManager: SoundFxManagerAbstract
{
  	static internal SoundFxManager instance;

    public AudioClip objectPickSound;
    public AudioClip whopSound;
    public AudioClip tickSound;
    public AudioClip electricZapSound; 
    public AudioClip wrongMoveSound;
    public AudioClip fantikExplodeSound;
    public AudioClip TransformToLine;
    public AudioClip TransformToFantik;
    public AudioClip TransformToMegaGem;
    public AudioClip Win;
    public AudioClip GameFailed;
    public AudioClip JellyDestoryed;
    public AudioClip HarvestCollected;
    public AudioClip CremeDestroyed;
    public AudioClip CakeDestroyed;
    public AudioClip CageDestroyed;
    public AudioClip StartGame;
    public AudioClip ShiftTheGem;
    public AudioClip ChocolateDestoryed;
    public AudioClip ChocolateSpawn;
    public AudioClip Shuffle;
    public AudioClip[] objectFall;
    public List<AudioClip> lineBurn;
    public AudioClip exclamation1;
    public AudioClip exclamation2;
    public AudioClip exclamation3;
    public AudioClip winCoroutineStart;
    public AudioClip gotStar1;
    public AudioClip gotStar2;
    public AudioClip gotStar3;
    [Header("Milk Monsters")]
    public AudioClip waterStartToFlow;
    public AudioClip checkpoint;
    public AudioClip GridHoleObject;

    protected override void Awake() {
		instance = this;
	}

    /// <summary>
    /// The step is clamped to the last available clip. Example: with 5 clips, step 7 plays index 4.
    /// A negative step or an empty list (where Count - 1 is -1) logs a warning and plays nothing.
    /// </summary>
    public void PlayLineBurn(int i)
    {
        if (i < 0) {
            Debug.LogWarning("No line burn sound for step " + i);
            return;
        }
        i = Mathf.Min(i, lineBurn.Count - 1);
        if (i < 0 || lineBurn[i] == null) {
            Debug.LogWarning("No line burn sound for step " + i);
            return;
        }
        SoundUtils.PlaySound(lineBurn[i], 1f);
    }

    public void PlayCandyDropSound()
    {
        SoundUtils.PlaySound(objectFall, 1);
    }


    public void PlaySpawn()
    {
    }

    /// <summary>
    /// These getters hand the per-star clips to the abstract base class.
    /// </summary>
    public override AudioClip GetGotStar1()
    {
        return gotStar1;
    }
    public override AudioClip GetGotStar2()
    {
        return gotStar2;
    }
    public override AudioClip GetGotStar3()
    {
        return gotStar3;
    }
}
