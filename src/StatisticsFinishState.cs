/// <summary>
/// Statistics finish states numbered 0 to 4, with PreLose as the default.
/// </summary>
public enum StatisticsFinishState
{
	PreLose = 0,
	WinCampaign = 1,
	WinSkirmish = 2,
	LoseCampaign = 3,
	WinOrLoseSkirmish = 4
}
