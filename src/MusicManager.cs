/*
 * Keeps one static registry of music configs keyed by track kind. ManualAwake hands the same
 * dictionary reference to Music, then registers the inspector-assigned tracks, so later additions
 * through either class are seen by both.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicManager : MonoBehaviour {
    private static Dictionary<MusicTrackKind, MusicConfig> musics=new Dictionary<MusicTrackKind, MusicConfig>();
    public List<MusicConfig> MusicTracks;

    internal void ManualAwake() {
        Music.musics = musics;
        AddRaw(MusicTracks);
    }

    /// <summary>
    /// A null list throws when iterated; null entries are logged and skipped.
    /// </summary>
    public static void AddRaw(List<MusicConfig> musicTracks) {
        foreach (var v in musicTracks) {
            AddMoreMusic(v);
        }
    }

    /// <summary>
    /// A config whose track kind is already present replaces the earlier one, so the last one added
    /// wins.
    /// </summary>
    public static void AddMoreMusic(MusicConfig musicConfig) {
        if (musicConfig != null) {
            musics[musicConfig.TrackKind] = musicConfig;
        } else {
            Debug.LogError("Adding null music!");
        }
    }
    
    /// <summary>
    /// Registers only into an empty registry; otherwise it logs a warning and changes nothing.
    /// </summary>
    public static void AddMusic(MusicConfig musicConfig) {
        if (musics.Count>0) {
            Debug.LogWarning("Adding raw to FULL musics manager");
            return;
        }
        musics.Clear();
        if (musicConfig != null) {
            musics[musicConfig.TrackKind] = musicConfig;
        } else {
            Debug.LogError("Adding null music!");
        }
    }
}
