/// <summary>
/// Tab types: built-in tabs 0 to 5 and custom tabs 100 to 102.
/// </summary>
public enum TabType
{

	None = 0,
	Ruby = 1,
	Lives = 2,
	Spells = 3,
	Gold = 4,
	Stars = 5,
	Custom1 = 100,
	Custom2 = 101,
	Custom3 = 102
}
