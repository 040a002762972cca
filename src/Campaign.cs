/// <summary>
/// Numbers campaigns explicitly: four at 1 to 4, Update at 6 and the bonus campaign at 100.
/// </summary>
public enum Campaign
{
    None = 0,
    FirstCampaign = 1,
    SecondCampaign = 2,
    ThirdCampaign = 3,
    FourthCampaign = 4,
    Update = 6,
    BonusCampaign = 100,
}
