/// <summary>
/// Shows a stars reward as "+" followed by the configured amount when the event's reward type is
/// STARS.
/// </summary>
public class EventStarObject : EventObject
{
	public UILabel starAmount;

	protected override RewardType EventRewardType
	{
		get
		{
			return RewardType.STARS;
		}
	}

	protected override void SyncDetails(FriendEventConfig friendEventConfig)
	{
		this.starAmount.text = "+" + friendEventConfig.rewardAmount.ToString();
	}
}
