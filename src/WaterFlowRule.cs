/// <summary>
/// Water flow rules: Default 0, Gravity 1 and GravityDiagonal 2.
/// </summary>
public enum WaterFlowRule
{
    Default = 0,
    Gravity = 1,
    GravityDiagonal = 2
}
