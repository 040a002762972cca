/// <summary>
/// The goals a level can be won by, each with a fixed, explicit number.
/// </summary>
public enum WinCondition
{
	None = 0,
	Scores = 1,
	DestroyTargetItems = 2,
	CollectTargetItems = 3,
	ShowTargetItems = 4,
	DestroyAllJelly = 5,
	DestroyAllChocolate = 6,
	DestroyAllMovingJelly = 7,
	DestroyAllCakeCandy = 8,
	DestroyAllCreme = 9,
	DestroyAllChangeling = 10,
	WaterReachFinish = 11,
}
