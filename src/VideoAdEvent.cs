// The video ad offered at a place: the network that shows it, its reward, and when it is offered (unix ms)
public class VideoAdEvent
{
	public AdType adType;

	public string place;

	public RewardType rewardType;

	public int rewardAmount;

	public long startFrom;

	public long startTo;
}
