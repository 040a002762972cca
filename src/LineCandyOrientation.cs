/// <summary>
/// Line candy orientations, with Vertical as 0 and so the default value.
/// </summary>
public enum LineCandyOrientation
{
    Vertical = 0,
    Horizontal = 1,
}
