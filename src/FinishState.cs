/// <summary>
/// Finish states: None 0 as default, Win 1, Disconnected 2 and Lose 3.
/// </summary>
public enum FinishState
{

    None = 0,
    Win = 1,
    Disconnected = 2,
    Lose = 3,
}
