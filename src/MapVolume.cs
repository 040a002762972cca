/// <summary>
/// Map volume modes; the leading underscores let the names start with digits, which identifiers
/// otherwise cannot.
/// </summary>
public enum MapVolume
{

    _2D = 0,
    _3D = 1,
    _3DMap = 2,
}
