/// <summary>
/// Gate sides run clockwise from Up 0 to Left 3, and adding 2 modulo 4 gives the opposite side
/// (Right 1 becomes Left 3); Center 4 stands apart.
/// </summary>
public enum GateSide
{
    Up = 0,
    Right = 1,
    Down = 2,
    Left = 3,
    Center = 4
}
