/// <summary>
/// Cell kinds with None at -1, so default(CellKind) is Normal, not None.
/// </summary>
public enum CellKind
{
    None = -1,
    Normal = 0,
    Jelly1 = 1,
    Jelly2 = 2,
    MovingJelly = 7,
    Jelly3 = 9,
    Jelly4 = 10,
}
