/// <summary>
/// Gold packs indexed 0 to 5; the index, not the number in the name, is the value, so Pack100 is 2.
/// </summary>
public enum GoldPack
{
    Pack25 = 0,
    Pack50 = 1,
    Pack100 = 2,
    Pack200 = 3,
    Pack500 = 4,
    Pack1000 = 5,
}
