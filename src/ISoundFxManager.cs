/*
 * Interface returning three AudioClips through GetGotStar1, GetGotStar2 and GetGotStar3.
 */
using UnityEngine;

public interface ISoundFxManager
{
    AudioClip GetGotStar1();
    AudioClip GetGotStar2();
    AudioClip GetGotStar3();
}
