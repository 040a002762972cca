/// <summary>
/// Gravity directions from Down 0 to Left 3; adding 2 modulo 4 reverses one, so Down 0 becomes Up
/// 2.
/// </summary>
public enum GravityDirection
{
    Down = 0,
    Right = 1,
    Up = 2,
    Left = 3,
}
