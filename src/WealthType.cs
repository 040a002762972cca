// What the player owns; transactions name it. NONE is what a transaction without a type holds.
public enum WealthType
{
	NONE = 0,
	RUBIES = 1,
	LIVES = 2,
	PREMIUM = 3,
}
