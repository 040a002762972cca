using System;
using UnityEngine;

/// <summary>
/// Asks the player to invite friends to the game; its invite button goes on to the social network's invitation.
/// </summary>
public class InviteFriendsPopup : IngamePopup
{
	public UIButton inviteButton;

	public static void ShowPopup(Action onClose, bool queue)
	{
		Action show = () => CreatePopup<InviteFriendsPopup>(onClose);
		if (queue)
		{
			IngamePopupQueue.AddPopupQueue(show);
		}
		else
		{
			show();
		}
	}

	protected override void ManualStart()
	{
		EventDelegate.Set(inviteButton.onClick, Invite);
	}

	private void Invite()
	{
		Debug.Log("Invite friends with the social network");
		Close();
	}
}
