/*
 * Drives one invite-event button. Sync asks all six reward panels to show or hide themselves for
 * eventType and writes the friend-count label. In play mode it also sets the claim label, check
 * mark and button state from the saved reward status. Every playing instance subscribes to a
 * shared static delegate, so SyncAll refreshes them all, while Claim saves the reward and then
 * resyncs.
 */
using GameSpace;
using System;
using UnityEngine;

/// <summary>
/// Runs in the editor as well, so the panels and the count label preview without any saved data.
/// </summary>
[ExecuteInEditMode]
public class InviteEventButton : MonoBehaviour
{
	public delegate void OnChangeState();

	public UIButton button;

	public UILabel friendConditionLabel;

	public UILabel claimButtonLabel;

	public EventGoldObject eventGoldObject;

	public EventRubyObject eventRubyObject;

	public EventArtifactObject eventArtifactObject;

	public EventSpellObject eventSpellObject;

	public EventStarObject eventStarObject;

	public EventUnlimitedLivesObject eventUnlimitedLivesObject;

	public GameObject check;

	public BonusKind eventType;

	/// <summary>
	/// Shared by every instance; each button adds its Sync in Awake during play and removes it in
	/// OnDestroy.
	/// </summary>
	public static InviteEventButton.OnChangeState onChangeState;

	private void Awake()
	{
		// Click and delegate wiring happen only in play mode, which keeps edit-mode instances out
		// of the shared delegate.
		if (Application.isPlaying)
		{
			EventDelegate.Set(this.button.onClick, this.Claim);
			InviteEventButton.onChangeState += this.Sync;
		}
		this.Sync();
	}

	private void OnDestroy()
	{
		InviteEventButton.onChangeState -= this.Sync;
	}

	/// <summary>
	/// The config is passed straight to Saves.ReceiveReward. Sync enables the button only when a
	/// config exists and its condition holds.
	/// </summary>
	private void Claim()
	{
		FriendEventConfig eventConfig = FriendEventSetup.GetEventConfig(this.eventType);
		Saves.ReceiveReward(eventConfig, this.eventType);
		this.Sync();
	}

	public static void SyncAll()
	{
		Debug.Log("Sync all friends!");
		// The delegate is null while no button has subscribed.
		if (InviteEventButton.onChangeState != null)
		{
			InviteEventButton.onChangeState();
		}
	}

	private void Sync()
	{
		this.eventGoldObject.Sync(this.eventType);
		this.eventRubyObject.Sync(this.eventType);
		this.eventArtifactObject.Sync(this.eventType);
		this.eventSpellObject.Sync(this.eventType);
		this.eventStarObject.Sync(this.eventType);
		this.eventUnlimitedLivesObject.Sync(this.eventType);
		FriendEventConfig eventConfig = FriendEventSetup.GetEventConfig(this.eventType);
		if (eventConfig != null)
		{
			this.friendConditionLabel.text = string.Format(Localization.Get("EventFriendCount"), eventConfig.friendCount);
		}
		// The saved reward status is read only during play.
		if (Application.isPlaying)
		{
			RewardsStatus rewardStatus = Saves.GetRewardStatus(this.eventType);
			this.claimButtonLabel.text = Localization.Get((!rewardStatus.IsReceived()) ? "ClaimEventBonus" : "ClaimEventBoussDone");
			// There are three states: if claimed, the check shows and the button is disabled; if
			// the condition is met, the check shows and the button is enabled; otherwise both are
			// off.
			if (rewardStatus.IsReceived())
			{
				UIUtils.SetEnabled(this.button, false);
				NGUITools.SetActive(this.check, true);
			}
			else if (eventConfig != null && eventConfig.ConditionCompleted())
			{
				NGUITools.SetActive(this.check, true);
				UIUtils.SetEnabled(this.button, true);
			}
			else
			{
				NGUITools.SetActive(this.check, false);
				UIUtils.SetEnabled(this.button, false);
			}
		}
	}
}
