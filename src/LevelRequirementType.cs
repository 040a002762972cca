/// <summary>
/// Requirement types, where Or 1 and And 2 sit alongside the single requirement kinds 3 to 9.
/// </summary>
public enum LevelRequirementType
{

    None = 0,
    Or = 1,
    And = 2,
    Vip = 3,
    Friends = 4,
    Time = 5,
    Keys = 6,
    Ruby = 7,
    Stars = 8,
    Artifact = 9,
}
