/// <summary>
/// Difficulty categories ordered from Tutorial 1 to Extreme 7, with None at 0.
/// </summary>
public enum LevelDifficultyCategory
{
	None = 0,
	Tutorial = 1,
	VeryEasy = 2,
	Easy = 3,
	Medium = 4,
	Hard = 5,
	VeryHard = 6,
	Extreme = 7
}
