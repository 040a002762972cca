/// <summary>
/// Two sub types: Weekly 0 as the default and Monthly 1.
/// </summary>
public enum SubType
{

	Weekly = 0,
	Monthly = 1,
}
