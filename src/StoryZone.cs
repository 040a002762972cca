/// <summary>
/// Story zones numbered 0 to 3, with None as the default.
/// </summary>
public enum StoryZone
{
	None = 0,
	Worldmap = 1,
	Mainmenu = 2,
	Ingame = 3
}
