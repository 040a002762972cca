/// <summary>
/// Editor modes numbered 0 to 10, with Palette as the default value.
/// </summary>
public enum LevelEditorMode
{
    Palette = 0,
    Options = 1,
    Special = 2,
    Teleport = 3,
    Tutorial = 4,
    Lives = 5,
    Shift = 6,
    Gates = 7,
    Checkpoint = 8,
    Test = 9,
    Generator = 10
}
