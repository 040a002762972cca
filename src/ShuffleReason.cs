/// <summary>
/// Shuffle reasons, with Booster as 0 and so the default value.
/// </summary>
public enum ShuffleReason
{

    Booster = 0,
    Lose = 1,
    Test = 2,
}
