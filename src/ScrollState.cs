/// <summary>
/// Scroll states numbered 0 to 5, with None as the default.
/// </summary>
public enum ScrollState
{

    None = 0,
    WaitPopup = 1,
    InitialOverview = 2,
    WaterDemo = 3,
    Default = 4,
    WaterOutro = 5,
}
