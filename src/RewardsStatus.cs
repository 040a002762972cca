/// <summary>
/// Whether the reward of an event has been taken.
/// </summary>
public class RewardsStatus
{
	public RewardsState state;

	public RewardsStatus(RewardsState state)
	{
		this.state = state;
	}

	public bool IsReceived()
	{
		return state == RewardsState.Received;
	}
}
