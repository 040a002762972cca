/// <summary>
/// Helper shapes with implicit values; None comes last at 9, so zero is Cube.
/// </summary>
public enum HelperType
{
    Cube,
    Sphere,
    WireCube,
    WireSphere,
    Dot,
    Cross,
    X,
    Circle,
    Polygon,
    None
}
