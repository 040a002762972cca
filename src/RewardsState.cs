/// <summary>
/// Reward states: None 0 until Received 1.
/// </summary>
public enum RewardsState
{

    None = 0,
    Received = 1,
}
