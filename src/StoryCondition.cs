/// <summary>
/// Story conditions: None 0 and OnEnterScene 1.
/// </summary>
public enum StoryCondition
{

	None = 0,
	OnEnterScene = 1
}
