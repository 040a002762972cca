/// <summary>
/// Shows a rubies reward as "+" followed by the configured amount when the event's reward type is
/// RUBIES.
/// </summary>
public class EventRubyObject : EventObject
{
	public UILabel rubyAmount;

	protected override RewardType EventRewardType
	{
		get
		{
			return RewardType.RUBIES;
		}
	}

	protected override void SyncDetails(FriendEventConfig friendEventConfig)
	{
		this.rubyAmount.text = "+" + friendEventConfig.rewardAmount.ToString();
	}
}
