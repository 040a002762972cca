/// <summary>
/// Shows a booster reward. The spell kind's name is the localization key, and the icon sprite is
/// that name prefixed with "Booster"; for example, a kind named X uses sprite "BoosterX".
/// </summary>
public class EventSpellObject : EventObject
{
	public UILabel spellName;
	public UILabel spellAmount;
	public UISprite spellIcon;

	protected override RewardType EventRewardType
	{
		get
		{
			return RewardType.BOOSTER;
		}
	}

	protected override void SyncDetails(FriendEventConfig friendEventConfig)
	{
		this.spellName.text = Localization.Get(friendEventConfig.spellKind.ToString());
		this.spellAmount.text = "+" + friendEventConfig.rewardAmount.ToString();
		this.spellIcon.spriteName = "Booster" + friendEventConfig.spellKind.ToString();
	}
}
