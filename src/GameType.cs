/// <summary>
/// Game types numbered 0 to 5, with None as the default value.
/// </summary>
public enum GameType
{

    None = 0,
    Dev = 1,
    Skirmish = 2,
    Campaign = 3,
    Network = 4,
    AfterNetwork = 5,
}
