/// <summary>
/// Versus image kinds: Small 0, Big 1 and Max 2.
/// </summary>
public enum VersusImageKind
{

    Small = 0,
    Big = 1,
    Max = 2
}
