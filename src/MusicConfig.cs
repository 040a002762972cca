using UnityEngine;

// The music of one track kind.
[System.Serializable]
public class MusicConfig
{
    public MusicTrackKind TrackKind;
    public AudioClip Clip;
}
