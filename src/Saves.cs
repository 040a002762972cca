/*
 * Keeps, for each invite event, whether its reward was taken, stored as an int under
 * "FriendEventReward" plus the event's name and starting at None. ReceiveReward builds and gives
 * the reward, and marks it Received only when giving succeeded, so a failed reward can be tried
 * again.
 */
using GameSpace;

/// <summary>
/// The saved state of the invite events' rewards: each is given once, when its condition is met.
/// </summary>
public static class Saves
{
	public static RewardsStatus GetRewardStatus(BonusKind eventType)
	{
		return new RewardsStatus((RewardsState)(int)GetSavedState(eventType));
	}

	public static void ReceiveReward(FriendEventConfig eventConfig, BonusKind eventType)
	{
		PrefsInt savedState = GetSavedState(eventType);
		if (eventConfig == null || savedState == (int)RewardsState.Received || !eventConfig.ConditionCompleted())
		{
			return;
		}
		// Unlimited-lives rewards take the event's hours as their amount because Reward.Process
		// reads that amount as hours; other types take rewardAmount.
		Reward reward = new Reward(eventConfig.eventRewardType, eventConfig.eventRewardType == RewardType.UNLIMITED_LIVES ? eventConfig.hours : eventConfig.rewardAmount);
		reward.artifactKind = eventConfig.artifactKind;
		reward.boosterType = eventConfig.spellKind;
		if (reward.Process())
		{
			savedState.SetValue((int)RewardsState.Received);
		}
	}

	private static PrefsInt GetSavedState(BonusKind eventType)
	{
		return new PrefsInt("FriendEventReward" + eventType, (int)RewardsState.None);
	}
}
