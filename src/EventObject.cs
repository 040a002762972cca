/*
 * A base panel for one reward type. Sync looks up the event config and, if the config's reward
 * type matches this panel's, shows the panel and fills in its details. It hides the panel when the
 * types differ or when no config exists.
 */
using GameSpace;
using UnityEngine;

public class EventObject : MonoBehaviour
{
	/// <summary>
	/// Returns RUBIES by default; each subclass overrides it to claim its own reward type.
	/// </summary>
	protected virtual RewardType EventRewardType
	{
		get
		{
			return RewardType.RUBIES;
		}
	}

	public void Sync(BonusKind eventType)
	{
		FriendEventConfig eventConfig = FriendEventSetup.GetEventConfig(eventType);
		if (eventConfig == null)
		{
			Debug.LogWarning("No event config for:" + eventType.ToString());
			this.Disable();
			return;
		}
		if (eventConfig.eventRewardType == this.EventRewardType)
		{
			this.Enable();
			this.SyncDetails(eventConfig);
		}
		else
		{
			this.Disable();
		}
	}

	protected virtual void SyncDetails(FriendEventConfig friendEventConfig)
	{
		Debug.Log("Sync details virtual!");
	}

	protected void Enable()
	{
		NGUITools.SetActive(base.gameObject, true);
	}

	protected void Disable()
	{
		NGUITools.SetActive(base.gameObject, false);
	}
}
