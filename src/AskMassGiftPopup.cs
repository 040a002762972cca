using System;
using UnityEngine;

/// <summary>
/// Asks friends for a gift (lives): the friends that can be asked now, all chosen at first.
/// </summary>
public class AskMassGiftPopup : MassPopupGeneral
{
	public static void ShowPopup(GiftType giftType, Action onClose)
	{
		AskMassGiftPopup popup = CreatePopup<AskMassGiftPopup>(onClose);
		if (popup != null)
		{
			popup.giftType = giftType;
		}
	}

	protected override void ManualStart()
	{
		base.ManualStart();
		ReloadFriends();
	}
}
