/// <summary>
/// Icon sizes with implicit values: Normal 0, Big 1, Small 2 and Font 3.
/// </summary>
public enum IconSize
{
    Normal,
    Big,
    Small,
    Font,
}
