using System.Collections.Generic;

// The game's music tracks by kind, as MusicManager set them.
public static class Music
{
    internal static Dictionary<MusicTrackKind, MusicConfig> musics = new Dictionary<MusicTrackKind, MusicConfig>();
}
