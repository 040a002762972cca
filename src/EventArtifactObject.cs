/// <summary>
/// Shows an item reward: when the event's reward type is ITEM, the artifact kind's name serves both
/// as the localization key for its label and as the icon sprite name.
/// </summary>
public class EventArtifactObject : EventObject
{
	public UILabel artifactName;
	public UILabel artifactAmount;
	public UISprite artifactIcon;

	protected override RewardType EventRewardType
	{
		get
		{
			return RewardType.ITEM;
		}
	}

	protected override void SyncDetails(FriendEventConfig friendEventConfig)
	{
		this.artifactName.text = Localization.Get(friendEventConfig.artifactKind.ToString());
		this.artifactAmount.text = "+" + friendEventConfig.rewardAmount.ToString();
		this.artifactIcon.spriteName = friendEventConfig.artifactKind.ToString();
	}
}
