/// <summary>
/// Sale zones numbered 0 to 3, with WIN as the default value.
/// </summary>
public enum SpecialSaleZone
{
    WIN = 0,
    LOSE = 1,
    LIFE = 2,
    WORLDMAP = 3
}
