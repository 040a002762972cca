/// <summary>
/// Race enum whose only named value is None 0.
/// </summary>
public enum Race
{

    None = 0,
}
