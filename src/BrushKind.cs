/// <summary>
/// Enumerates brush kinds with explicit, contiguous values from None 0 to Gold 19, each with its
/// own number.
/// </summary>
public enum BrushKind
{

    None = 0,
    Available = 1,
    Pasable = 2,
    Cage = 3,
    Empty = 4,
    Jelly = 5,
    Candy = 6,
    Collector = 7,
    Gravity = 8,
    GeneratorOn = 9,
    GeneratorOff = 10,
    Default = 11,
    Copy = 12,
    Paste = 13,
    Wall = 14,
    HorizontalWall = 15,
    Changeling = 16,
    InputGate = 17,
    OutputGate = 18,
    Gold = 19,
}
