/*
 * One row of a friend list. SetFriendInfo stores the friend and the picture size, then ManualStart
 * shows or hides the row, fills it and wires the checkbox and the send button. Checkbox changes go
 * out through the callback as (friend, checked). The send button sends the gift to this friend
 * alone or asks it of them, and calls the after-send action once the server answers. Reset enables
 * the button again and checks the box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A friend in a list: name and picture, a checkbox that chooses the friend, and a button that sends the gift to this friend alone.
/// </summary>
public class FriendButton : MonoBehaviour
{
	public UILabel nameLabel;
	public UI2DSprite photo;
	public UIToggle checkbox;
	public UIButton sendButton;

	internal FriendInfo friendInfo;
	internal int slotNumber;

	private GiftType giftType = GiftType.GIFT;
	private MonsterKind monsterKind;
	private int photoWidth;
	private int photoHeight;
	private Action<FriendInfo, bool> checkboxCallback;
	private Action<FriendButton> afterSendAction;

	public GiftType GiftType
	{
		get { return giftType; }
		set { giftType = value; }
	}

	public void SetFriendInfo(FriendInfo newFriendInfo, MonsterKind newMonsterKind, int newPhotoWidth, int newPhotoHeight)
	{
		// the friend shown before is no longer chosen
		if (friendInfo != null && friendInfo != newFriendInfo && checkboxCallback != null)
		{
			checkboxCallback(friendInfo, false);
		}
		friendInfo = newFriendInfo;
		monsterKind = newMonsterKind;
		photoWidth = newPhotoWidth;
		photoHeight = newPhotoHeight;
	}

	public void ManualStart()
	{
		// A row with no friend is hidden and left unwired.
		NGUITools.SetActiveSelf(gameObject, friendInfo != null);
		if (friendInfo == null)
		{
			return;
		}
		nameLabel.text = friendInfo.GetFullName();
		if (photo != null)
		{
			// monsterKind is passed by ref, so the call may change the stored kind.
			VersusImages.SetTexture(photo, ref monsterKind, VersusImageKind.Small);
			photo.width = photoWidth;
			photo.height = photoHeight;
		}
		if (checkbox != null)
		{
			EventDelegate.Set(checkbox.onChange, OnCheckboxChange);
		}
		if (sendButton != null)
		{
			EventDelegate.Set(sendButton.onClick, Send);
		}
	}

	public void Reset()
	{
		if (sendButton != null)
		{
			UIUtils.SetEnabled(sendButton, true);
		}
		if (checkbox != null)
		{
			SetCheckboxChecked(true);
		}
	}

	public void CheckboxCallback(Action<FriendInfo, bool> callback)
	{
		checkboxCallback = callback;
	}

	public void SetAfterSendAction(Action<FriendButton> action)
	{
		afterSendAction = action;
	}

	public void CheckboxCheck(List<FriendInfo> checkedFriends)
	{
		SetCheckboxChecked(checkedFriends.Contains(friendInfo));
	}

	public void SetCheckboxChecked(bool isChecked)
	{
		// When the toggle already holds the value, the callback is called here directly, so
		// callers still hear the state.
		if (checkbox.value == isChecked)
		{
			OnCheckboxChange();
		}
		else
		{
			checkbox.value = isChecked;
		}
	}

	private void OnCheckboxChange()
	{
		if (checkboxCallback != null && friendInfo != null)
		{
			checkboxCallback(friendInfo, checkbox.value);
		}
	}

	private void Send()
	{
		List<FriendInfo> toFriend = new List<FriendInfo> { friendInfo };
		// The button stays disabled until Reset enables it.
		UIUtils.SetEnabled(sendButton, false);
		// GiftType.SEND goes through SendGifts, which records it as a life; any other type is
		// asked of the friend.
		if (giftType == GiftType.SEND)
		{
			Friends.SendGifts(toFriend, AfterSend, null);
		}
		else
		{
			Friends.RequestGifts(toFriend, giftType, AfterSend, string.Empty);
		}
	}

	private void AfterSend()
	{
		if (afterSendAction != null)
		{
			afterSendAction(this);
		}
	}
}
