/// <summary>
/// Lose conditions for level arrangement: None 0, Moves 1 and Time 2.
/// </summary>
public enum LoseConditionForLevelArrange
{
	None = 0,
	Moves = 1,
	Time = 2
}
