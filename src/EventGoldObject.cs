/// <summary>
/// Shows a gold reward as "+" followed by the configured amount, but only when the event's reward
/// type is GOLD.
/// </summary>
public class EventGoldObject : EventObject
{
	public UILabel goldAmount;

	protected override RewardType EventRewardType
	{
		get
		{
			return RewardType.GOLD;
		}
	}

	protected override void SyncDetails(FriendEventConfig friendEventConfig)
	{
		this.goldAmount.text = "+" + friendEventConfig.rewardAmount.ToString();
	}
}
