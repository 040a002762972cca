/*
 * Describes one friend-invite event: its reward and how many invited friends it needs.
 * ConditionCompleted checks the player's progress against that count.
 */
using GameSpace;
using UnityEngine;

public class FriendEventConfig
{
	public RewardType eventRewardType;
	public int friendCount;
	public ArtifactKind artifactKind;
	public SpellKind spellKind;
	public int hours;
	/// <summary>
	/// Defaults to 1 when a config does not set it.
	/// </summary>
	public int rewardAmount = 1;

	/// <summary>
	/// Reaching the count exactly is enough: 5 invited against a friendCount of 5 returns true.
	/// Missing progress returns false.
	/// </summary>
	public bool ConditionCompleted()
	{
		if (The.progress == null)
		{
			Debug.LogWarning("Null progress");
			return false;
		}
		if (The.progress.GetInvitedFriendsCount() >= this.friendCount)
		{
			return true;
		}
		return false;
	}
}
