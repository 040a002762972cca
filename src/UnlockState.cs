/// <summary>
/// Unlock states from Completed 0 to Locked 5, so the zero value is Completed, not Locked.
/// </summary>
public enum UnlockState
{
    Completed = 0,
    Unlocked = 1,
    LockedAllMet = 2,
    LockedAutomaticMet = 3,
    LockedAutomaticNotMet = 4,
    Locked = 5
}
