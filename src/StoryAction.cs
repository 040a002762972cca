public enum StoryAction
{
	ShowPopup = 0,
	SpawnObjects = 1
}
