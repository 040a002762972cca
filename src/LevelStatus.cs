/// <summary>
/// Level statuses: Locked 1, Unlocked 2 and Completed 3, with Unknown at 0.
/// </summary>
public enum LevelStatus
{
    Unknown = 0,
    Locked = 1,
    Unlocked = 2,
    Completed = 3
}
