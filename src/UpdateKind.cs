/// <summary>
/// Update kinds: Complete 0 as the default and Patch 1.
/// </summary>
public enum UpdateKind
{

    Complete = 0,
    Patch = 1,
}
