/// <summary>
/// Difficulty levels from Easy 1 to Insane 4, so comparing the numbers ranks Hard above Normal.
/// </summary>
public enum DifficultyLevel
{
    None = 0,
    Easy = 1,
    Normal = 2,
    Hard = 3,
    Insane = 4
}
