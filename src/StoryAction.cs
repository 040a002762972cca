/// <summary>
/// Story actions: PopUp 0 as the default and SpawnObjects 1.
/// </summary>
public enum StoryAction
{
	PopUp = 0,
	SpawnObjects = 1
}
