/// <summary>
/// Share image sizes: Standart 0 as the default and Small 1.
/// </summary>
public enum ShareImageSize
{

    Standart = 0,
    Small = 1,
}
