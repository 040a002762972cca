/// <summary>
/// Map scroll types numbered 0 to 5, with None as the zero default.
/// </summary>
public enum MapScrollType
{

    None = 0,
    Horizontal = 1,
    Vertical = 2,
    Both = 3,
    BothVertical = 4,
    Fill = 5,
}
