/*
 * A fixed table from event kind to its invite event: how many invited friends it needs and what it
 * rewards, either rubies with an amount or a booster with a spell kind. GetEventConfig returns
 * null for a kind with no entry.
 */
using System.Collections.Generic;
using GameSpace;

/// <summary>
/// The invite events: how many invited friends each asks for and what it gives.
/// </summary>
public static class FriendEventSetup
{
	/// <summary>
	/// The test events need one to four friends. TestEvent2 and TestEvent4 set no rewardAmount, so
	/// it keeps FriendEventConfig's default.
	/// </summary>
	private static Dictionary<BonusKind, FriendEventConfig> events = new Dictionary<BonusKind, FriendEventConfig>
	{
		{ BonusKind.Event10, new FriendEventConfig { friendCount = 10, eventRewardType = RewardType.RUBIES, rewardAmount = 10 } },
		{ BonusKind.Event20, new FriendEventConfig { friendCount = 20, eventRewardType = RewardType.BOOSTER, spellKind = SpellKind.Joker, rewardAmount = 3 } },
		{ BonusKind.Event40, new FriendEventConfig { friendCount = 40, eventRewardType = RewardType.RUBIES, rewardAmount = 50 } },
		{ BonusKind.TestEvent1, new FriendEventConfig { friendCount = 1, eventRewardType = RewardType.RUBIES, rewardAmount = 1 } },
		{ BonusKind.TestEvent2, new FriendEventConfig { friendCount = 2, eventRewardType = RewardType.BOOSTER, spellKind = SpellKind.Shuffle } },
		{ BonusKind.TestEvent3, new FriendEventConfig { friendCount = 3, eventRewardType = RewardType.RUBIES, rewardAmount = 3 } },
		{ BonusKind.TestEvent4, new FriendEventConfig { friendCount = 4, eventRewardType = RewardType.BOOSTER, spellKind = SpellKind.Mega } }
	};

	public static FriendEventConfig GetEventConfig(BonusKind eventType)
	{
		FriendEventConfig config;
		return events.TryGetValue(eventType, out config) ? config : null;
	}
}
