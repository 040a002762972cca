/*
 * Numeric codes for bonus kinds, the three states a bonus can be in, and five bonus type
 * categories, each starting at zero.
 */
namespace  GameSpace
{
	public enum BonusKind
	{
		VipBonusRubies = 0,
		ChainedBonus = 1,
		RegistrationBonus = 2,
		Event10 = 3,
		Event20 = 4,
		Event40 = 5,
		TestEvent1 = 6,
		TestEvent2 = 7,
		TestEvent3 = 8,
		TestEvent4 = 9,
	}

	public enum BonusStatus
	{
		None = 0,
		Available = 1,
		Received = 2
	}

	public enum BonusType
	{
		PER_DAY = 0,
		PER_DAY_CHAINED = 1,
		ONE_TIME = 2,
		REFERRAL = 3,
		VIP = 4,
	}
}
