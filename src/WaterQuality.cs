/// <summary>
/// Listed from high to low, but values rise with quality: Low 0, High 2.
/// </summary>
public enum WaterQuality
{
	// binded to unity shader values, do not change
	High = 2,
	Medium = 1,
	Low = 0
}
