using System;
using UnityEngine;

/// <summary>
/// No friend can be sent the gift now: offers to invite friends instead.
/// </summary>
public class GiftNotSentInvitePopup : IngamePopup
{
	public UIButton inviteButton;

	public static void ShowPopup(Action onClose)
	{
		CreatePopup<GiftNotSentInvitePopup>(onClose);
	}

	protected override void ManualStart()
	{
		EventDelegate.Set(inviteButton.onClick, Invite);
	}

	private void Invite()
	{
		Close();
		InviteFriendsPopup.ShowPopup(null, false);
	}
}
