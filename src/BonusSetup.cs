/*
 * Supplies fixed bonus definitions through the BonusSetupAbstract API. GetBonus looks up a
 * BonusKind in one static table, and GetHiddenBonus looks up a string id in another. Both tables
 * are static, so every instance shares them.
 */
using GameSpace;
using System.Collections.Generic;
using UnityEngine;

public class BonusSetup : BonusSetupAbstract
{
	/// <summary>
	/// Only three kinds are registered, and GetBonus throws KeyNotFoundException for any other
	/// kind. The 7 passed to ChainedBonus equals the number of rewards in its list.
	/// </summary>
	private static Dictionary<BonusKind, Bonus> bonuses = new Dictionary<BonusKind, Bonus>
	{
		{ BonusKind.VipBonusRubies, new VipBonus("vipBonusRubies",
			new Reward(RewardType.RUBIES, 100)
		) },
		{ BonusKind.ChainedBonus, new ChainedBonus("chainedBonus", new List<Reward> {
			new Reward(SpellKind.Shuffle),
			new Reward(SpellKind.Joker),
			new Reward(SpellKind.Mega),
			new Reward(RewardType.RUBIES, 20),
			new Reward(SpellKind.Killer),
			new Reward(SpellKind.Shuffle),
			new Reward(RewardType.RUBIES, 50)
		}, 7) },
		{ BonusKind.RegistrationBonus, new OneTimeBonus("registrationBonus",
			new Reward(RewardType.RUBIES, 10)		
		) }
	};

	/// <summary>
	/// Each key repeats the id given to its OneTimeBonus, so a lookup by id finds a bonus carrying
	/// that same id.
	/// </summary>
	private static Dictionary<string, Bonus> hiddenBonuses = new Dictionary<string, Bonus>
	{
		{ "BonusLevel10", new OneTimeBonus("BonusLevel10",
			new Reward(RewardType.RUBIES, 5)) },
		{ "BonusLevel25", new OneTimeBonus("BonusLevel25",
			new Reward(SpellKind.Shuffle)) },
		{ "BonusLevel50", new OneTimeBonus("BonusLevel50",
			new Reward(SpellKind.Killer)) },
		{ "BonusLevel75", new OneTimeBonus("BonusLevel75",
			new Reward(SpellKind.Joker)) },
		{ "BonusLevel100", new OneTimeBonus("BonusLevel100",
			new Reward(RewardType.RUBIES, 10)
		) },
		{ "BonusLevel125", new OneTimeBonus("BonusLevel125",
			new Reward(SpellKind.Mega))
		},
		{ "BonusLevel150", new OneTimeBonus("BonusLevel150",
			new Reward(RewardType.RUBIES, 15)) },
		{ "BonusLevel175", new OneTimeBonus("BonusLevel175",
			new Reward(SpellKind.Joker)) },
		{ "BonusLevel200", new OneTimeBonus("BonusLevel200",
			new Reward(RewardType.RUBIES, 20)) },
	};


	public override Bonus GetBonus(BonusKind bonusKind)
	{
		return bonuses[bonusKind];
	}

	public override Bonus GetHiddenBonus(string bonusId)
	{
		Bonus bonus;
		// Unlike GetBonus, an unknown id yields null instead of throwing, while a null bonusId
		// makes TryGetValue throw.
		return hiddenBonuses.TryGetValue(bonusId, out bonus) ? bonus : null;
	}
}
