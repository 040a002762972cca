using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// The game's music tracks by kind, as MusicManager set them: the track of each scene plays, looped, at the music volume the player set.
public static class Music
{
    internal static Dictionary<MusicTrackKind, MusicConfig> musics = new Dictionary<MusicTrackKind, MusicConfig>();

    private static AudioSource source;

    internal static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Play(GetTrackKind((Scenes)scene.buildIndex));
    }

    // The track kind named after the scene.
    private static MusicTrackKind GetTrackKind(Scenes scene)
    {
        switch (scene)
        {
            case Scenes.Menu:
                return MusicTrackKind.MainMenu;
            case Scenes.Game:
                return MusicTrackKind.InGame;
            case Scenes.WorldMap:
                return MusicTrackKind.Map;
            default:
                return MusicTrackKind.None;
        }
    }

    // Plays the track of that kind (goes on with it when it is playing already); without one the music stops.
    public static void Play(MusicTrackKind trackKind)
    {
        MusicConfig music;
        if (!musics.TryGetValue(trackKind, out music) || music.Clip == null)
        {
            if (source != null)
            {
                source.Stop();
            }
            return;
        }
        AudioSource audio = GetSource();
        if (audio.clip == music.Clip && audio.isPlaying)
        {
            return;
        }
        audio.clip = music.Clip;
        audio.loop = true;
        audio.volume = GetVolume();
        audio.Play();
    }

    // The music playing takes the volume the player has just set.
    public static void SyncVolume()
    {
        if (source != null)
        {
            source.volume = GetVolume();
        }
    }

    private static float GetVolume()
    {
        float volume = SoundUtils.GetMusicVolume();
        if (VolumeSettings.Instance)
        {
            volume *= VolumeSettings.Instance.GetMusicVolume();
        }
        return volume;
    }

    private static AudioSource GetSource()
    {
        if (source == null)
        {
            GameObject go = new GameObject("Music");
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
        }
        return source;
    }
}
