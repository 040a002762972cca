/// <summary>
/// Statistics backends numbered 0 to 5, with None as the default.
/// </summary>
public enum StatisticsKind
{

    None = 0,
    Splunk = 1,
    Umeng = 2,
    PHP = 3,
    Kakao = 4,
    Firebase = 5,
}
