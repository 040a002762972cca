/// <summary>
/// Quality levels implicitly numbered from LegacyMobile 0 to Fantastic 6.
/// </summary>
public enum Quality
{
    LegacyMobile,
    CommonMobile,
    TopMobile,
    Simple,
    Good,
    Beautiful,
    Fantastic,
}
