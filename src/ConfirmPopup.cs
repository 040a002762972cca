using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A message with a button that confirms it: closing it otherwise cancels. A story popup shows its picture with the message.
/// </summary>
public class ConfirmPopup : IngamePopup
{
	public UILabel textLabel;
	public UIButton confirmButton;
	public UILabel confirmLabel;
	// the pictures of the story popups, by StoryPopups
	public List<GameObject> pictures = new List<GameObject>();

	private string text;
	private string confirmText;
	private int picture;
	private Action onConfirm;

	public static void ShowPopup(string text, int picture)
	{
		ShowPopup(text, string.Empty, null, null, picture);
	}

	public static void ShowPopup(string text, string confirmText, Action onConfirm, Action onCancel)
	{
		ShowPopup(text, confirmText, onConfirm, onCancel, 0);
	}

	private static void ShowPopup(string text, string confirmText, Action onConfirm, Action onCancel, int picture)
	{
		ConfirmPopup popup = CreatePopup<ConfirmPopup>(onCancel);
		if (popup != null)
		{
			popup.text = text;
			popup.confirmText = confirmText;
			popup.onConfirm = onConfirm;
			popup.picture = picture;
		}
	}

	protected override void ManualStart()
	{
		textLabel.text = text;
		if (!string.IsNullOrEmpty(confirmText))
		{
			confirmLabel.text = confirmText;
		}
		for (int i = 0; i < pictures.Count; i++)
		{
			NGUITools.SetActive(pictures[i], i == picture);
		}
		EventDelegate.Set(confirmButton.onClick, Confirm);
	}

	private void Confirm()
	{
		onClose = onConfirm;
		Close();
	}
}
