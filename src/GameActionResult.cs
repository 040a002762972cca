/// <summary>
/// Action result codes; only Ok is 0, and both error kinds are nonzero.
/// </summary>
public enum GameActionResult
{
    Ok = 0,
    Error = 1,
    ErrorContext = 2,
}
