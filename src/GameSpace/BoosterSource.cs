/*
 * Numeric codes for how a booster was obtained; zero is unknown.
 */
namespace GameSpace
{
    public enum BoosterSource
    {
		Unknown = 0,
        Free = 1,
        JustBought = 2,
        BoughtBefore = 3,
        BoughtOnLose = 4,
		BoughtOnSpecialSale = 5
    }

}
