/*
 * Numeric codes for artifact kinds, with None as zero and eight named kinds.
 */
namespace GameSpace
{
    public enum ArtifactKind
    {
		None = 0,
        Crown = 1,
        DeadlyRuby = 2,
        Ring = 3,
        Ruby = 4,
        RubyRing = 5,
        UltimateRuby = 6,
        UnlockerRuby = 7,
        RubyMultiplier = 8
    }
}
