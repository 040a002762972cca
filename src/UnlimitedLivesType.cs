/// <summary>
/// Unlimited lives types at 100, 101 and 103, with 102 unassigned.
/// </summary>
public enum UnlimitedLivesType
{

	None = 0,
	Hour1 = 100,
	Day1 = 101,
	Day3 = 103,
}
