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

	// The social network's invitation (no partner SDK runs here: the friend invited is one of the game's own test friends);
	// the invitation is kept in the progress, where the invite events count it
	private void Invite()
	{
		FriendInfo invited = FriendsTest.GetRandomFriendInfo();
		Debug.Log("Invite friends with the social network: " + invited.GetFullName());
		ProgressLogic.AddInvitedFriend(new FriendInvitation(DateTime.Now.Ticks, invited.uid));
		InviteEventButton.SyncAll();
		Close();
	}
}
