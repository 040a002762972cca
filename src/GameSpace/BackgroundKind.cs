/*
 * Numeric codes for six background kinds, with None as zero.
 */
namespace GameSpace
{
    public enum BackgroundKind
    {
		None = 0,
        Background1 = 1,
        Background2 = 2,
        Background3 = 3,
        Background4 = 4,
        Background5 = 5,
        Background6 = 6,
		
    }
}
