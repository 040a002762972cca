/*
 * Enum codes for analytics event kinds, with None set far apart, and for the choices made after a
 * level.
 */
namespace GameSpace
{
	public enum AnalyticsKind
	{
		PopupOpenClose = 1,
		ButtonClick = 2,
		Type3 = 3,
		Type4 = 4,
		Type5 = 5,
		Type6 = 6,
		Type7 = 7,
		Type8 = 8,
		Type9 = 9,
		None = 10000
	}

	public enum ActionAfterLevelKind
	{
		NextLevel = 0,
		WorldMap = 1
	}
}
