/// <summary>
/// Shows an unlimited lives reward by inserting the configured hours into the localized
/// "EventUnlimitedLivesText" format string; rewardAmount is not displayed.
/// </summary>
public class EventUnlimitedLivesObject : EventObject
{
	public UILabel textLabel;

	protected override RewardType EventRewardType
	{
		get
		{
			return RewardType.UNLIMITED_LIVES;
		}
	}

	protected override void SyncDetails(FriendEventConfig friendEventConfig)
	{
		this.textLabel.text = string.Format(Localization.Get("EventUnlimitedLivesText"), friendEventConfig.hours);
	}
}
