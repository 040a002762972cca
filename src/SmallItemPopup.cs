/*
 * ShowPopup creates the popup through CreatePopup and stores the texts and action on it.
 * ManualStart later copies them onto the labels. Empty texts hide their labels, and the button
 * closes the popup before running any action.
 */
using System;
using UnityEngine;

/// <summary>
/// A small message with an icon: a header, a text, a second text and a button that may run an action.
/// </summary>
public class SmallItemPopup : IngamePopup
{
	public UISprite icon;
	public UILabel headerLabel;
	public UILabel textLabel;
	public UILabel secondTextLabel;
	public UIButton button;
	public UILabel buttonLabel;

	private string iconSprite;
	private string header;
	private string text;
	private string secondText;
	private string buttonText;
	private Action buttonAction;

	public static void ShowPopup(Icons iconKind, string text, Action onClose)
	{
		// The short form sets only the icon and text: header and second text are empty, so their
		// labels are hidden, and the button only closes.
		ShowPopup(IconsHelper.Get(iconKind, IconSize.Normal), string.Empty, text, string.Empty, null, string.Empty, onClose);
	}

	public static void ShowPopup(string iconSprite, string header, string text, string buttonText, Action buttonAction, string secondText, Action onClose)
	{
		SmallItemPopup popup = CreatePopup<SmallItemPopup>(onClose);
		if (popup != null)
		{
			popup.iconSprite = iconSprite;
			popup.header = header;
			popup.text = text;
			popup.buttonText = buttonText;
			popup.buttonAction = buttonAction;
			popup.secondText = secondText;
		}
	}

	protected override void ManualStart()
	{
		icon.spriteName = iconSprite;
		SetText(headerLabel, header);
		SetText(textLabel, text);
		SetText(secondTextLabel, secondText);
		// An empty button text leaves the label with the text it already has.
		if (!string.IsNullOrEmpty(buttonText))
		{
			buttonLabel.text = buttonText;
		}
		EventDelegate.Set(button.onClick, OnButton);
	}

	private static void SetText(UILabel label, string value)
	{
		if (label != null)
		{
			label.text = value;
			NGUITools.SetActive(label.gameObject, !string.IsNullOrEmpty(value));
		}
	}

	private void OnButton()
	{
		// Taken before Close so the action runs after the popup is closed.
		Action action = buttonAction;
		Close();
		if (action != null)
		{
			action();
		}
	}
}
