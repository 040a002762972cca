/*
 * Sound effect categories, with None 0, then Music, Sounds and Voices at 1 to 3.
 */
namespace DaldeRio.Core
{
    using UnityEngine;

    public enum SoundEffectType
    {
        None = 0,
        Music = 1,
        Sounds = 2,
        Voices = 3
    }
}
