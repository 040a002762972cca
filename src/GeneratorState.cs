/// <summary>
/// Generator states: Default 0, plus ForceEnabled 1 and ForceDisabled 2.
/// </summary>
public enum GeneratorState
{
    Default = 0,
    ForceEnabled = 1,
    ForceDisabled = 2
}
