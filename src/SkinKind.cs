/*
 * Holds skin identifiers as public const strings in a static class, which cannot be instantiated,
 * and lets them serve as case labels in a switch on a string.
 */
using DaldeRio.Core;

/// <summary>
/// Because the members are const, each value is copied into the code that uses it at compile time,
/// so a changed value takes effect only where that code is recompiled.
/// </summary>
public static class SkinKind
{

    /// <summary>
    /// None is a four-letter string, not null or empty, so checking for no skin means comparing
    /// with this constant rather than testing for null.
    /// </summary>
    public const string None = "None";
    public const string JuiceFruitPop = "JuiceFuitPop";
    public const string JuiceFruitPopKorean = "JuiceFuitPopKorean";
    public const string JuiceFruitPop2 = "JuiceFuitPop2";
    public const string ClashOfDiamonds = "ClashOfDiamonds";
    /// <summary>
    /// String == is ordinal and case-sensitive, so "harvesthero" does not equal HarvestHero.
    /// </summary>
    public const string HarvestHero = "HarvestHero";
    public const string BakerMatch3 = "BakerMatch3";
    public const string CurseOfThePharaoh = "CurseOfThePharaoh";
    public const string WitchCastle = "WitchCastle";
    public const string GoldMiner = "GoldMiner";
    public const string Halloween = "Halloween";
    public const string GodsOfEgypt = "GodsOfEgypt";
    /// <summary>
    /// Each value in this class is distinct, so no two constants compare equal.
    /// </summary>
    public const string SweetAliens = "SweetAliens";


    /// <summary>
    /// Blank lines split the constants into groups, and the grouping has no effect on any value.
    /// </summary>
    public const string ForestAlchemy = "ForestAlchemy";
    public const string DreamEater = "DreamEater";
    public const string FrozenFairy = "FrozenFairy";
    public const string OceanBusters = "OceanBusters";
    public const string CupcakeSmash = "CupcakeSmash";
    public const string JellyPet = "JellyPet";

    public const string SkySwap = "SkySwap";
    public const string Euro2016 = "Euro2016";
    public const string CardsMatch3 = "CardsMatch3";
    public const string PolarBear = "PolarBear";
    public const string FlowerShop = "FlowerShop";
    public const string PandaBear = "PandaBear";

    public const string SeaMania = "SeaMania";
    public const string RegalManiaDeluxe = "RegalManiaDeluxe";
    public const string KittyCat = "KittyCat";
    public const string ChefKitchen = "ChefKitchen";
    public const string RedHood = "RedHood";
    public const string FancyCat = "FancyCat";
    public const string PuzzleSports = "PuzzleSports";
    public const string Millionaire = "Millionaire";
    public const string Adventures = "Adventures";
    public const string FancySpace = "FancySpace";
    public const string JamSplash = "JamSplash";

    public const string Racoo = "Racoo";
    public const string HappyFarm = "HappyFarm";
    public const string MarbleFarm = "MarbleFarm";
    public const string Jewel = "Jewel";
    public const string FoodValley = "FoodValley";
    public const string CuteCat = "CuteCat";

    public const string WitchDiamonds = "WitchDiamonds";
    public const string Jungle = "Jungle";
    public const string Princess = "Princess";
    public const string Circus = "Circus";

    public const string Cars = "Cars";
    public const string Penguins = "Penguins";
    public const string Runes = "Runes";
    public const string Birds = "Birds";
    public const string Cookies = "Cookies";
    public const string MilkMonsters = "MilkMonsters";

    public const string CityBuilder = "CityBuilder";
    /// <summary>
    /// HalloweenII is a separate value, so a comparison with Halloween does not match it.
    /// </summary>
    public const string HalloweenII = "HalloweenII";
    public const string Balloons = "Balloons";
    public const string Zoo = "Zoo";
    public const string Tootsie = "Tootsie";

    public const string SeaWorld = "SeaWorld";
    public const string Autumn = "Autumn";
    public const string Autumn2 = "Autumn2";
    public const string Fabulous = "Fabulous";
    public const string WizardAndGenie = "WizardAndGenie";
    public const string Witch = "Witch";
    public const string Fluffy = "Fluffy";
    public const string Summer3d = "Summer3d";
    public const string PirateRat = "PirateRat";

    public const string Catopolis = "Catopolis";
    public const string JellyLand = "JellyLand";
    public const string Xmas = "Xmas";
    public const string IcyFruits = "IcyFruits";
    public const string BB = "BB";
    public const string Forest = "Forest";

    public const string Cafe = "Cafe";
    public const string Treasury = "Treasury";
    public const string Garden = "Garden";
    public const string Love = "Love";
    public const string Ocean = "Ocean";
    public const string FarmGirl = "FarmGirl";

    public const string Disco = "Disco";
    public const string PixelPlanet = "PixelPlanet";
    public const string CandyFactory = "CandyFactory";
    public const string EasterHop = "EasterHop";
    public const string UnicornCards = "UnicornCards";
    public const string ShoppingCenter = "ShoppingCenter";
}
