using System;
using UnityEngine;

/// <summary>
/// The invite button of a friends requirement, kept under an object of its own so that it can be hidden alone.
/// </summary>
public class InviteButtons : MonoBehaviour
{
	public UIButton inviteButton;

	public static InviteButtons Generate(GameObject parent, UIButton button, Action invite)
	{
		GameObject holder = new GameObject("InviteButtons");
		holder.transform.SetParent(parent.transform, false);
		button.transform.SetParent(holder.transform, true);
		InviteButtons inviteButtons = holder.AddComponent<InviteButtons>();
		inviteButtons.inviteButton = button;
		inviteButtons.SyncInviteButton(invite);
		return inviteButtons;
	}

	public void SyncInviteButton(Action invite)
	{
		NGUITools.SetActive(gameObject, true);
		UIUtils.SetEnabled(inviteButton, true);
		EventDelegate.Set(inviteButton.onClick, () => invite());
	}
}
