/// <summary>
/// Four campaign color kinds, with Default as 0 and so the zero value.
/// </summary>
public enum CampaignColorKind
{

    Default = 0,
    Shadow = 1,
    Static = 2,
    Reversed = 3,
}
