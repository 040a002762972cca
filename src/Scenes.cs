/// <summary>
/// Scene indices; Editor and Starring share 4, so they compare equal.
/// </summary>
public enum Scenes
{
    Loader = 0,
    Menu = 1,
    Game = 2,
    WorldMap = 3,
    Editor = 4,
    Starring = 4
}
