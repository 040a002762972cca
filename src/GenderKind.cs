/// <summary>
/// Gender kinds, with None as 0 so an unset value reads as None.
/// </summary>
public enum GenderKind
{

    None = 0,
    Male = 1,
    Female = 2,
}
