/// <summary>
/// Music track kinds numbered 0 to 5, with None as the default.
/// </summary>
public enum MusicTrackKind
{

    None = 0,
    MainMenu = 1,
    InGame = 2,
    FinalScreen = 3,
    Map = 4,
    Starring = 5,
}
