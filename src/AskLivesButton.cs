/*
 * Shows the ask-lives button only where Friends reports support, and a click opens the mass gift
 * popup with GiftType.GIFT.
 */
using UnityEngine;

public class AskLivesButton : MonoBehaviour
{
	public UIButton AskLifeButton;

	private void AskLives()
	{
        AskMassGiftPopup.ShowPopup(GiftType.GIFT, null);
	}

	private void Awake()
	{
		Init();
	}

	private void Init()
	{
		// Set replaces existing onClick handlers, so binding again leaves a single call.
		EventDelegate.Set(AskLifeButton.onClick, AskLives);
		SyncVisibility();
	}

	public void SyncVisibility()
	{
        if (Friends.IsFriendsSupported())
        {
            NGUITools.SetActiveSelf(AskLifeButton.gameObject, true);
            EventDelegate.Set(AskLifeButton.onClick, AskLives);
        }
        else
        {
            NGUITools.SetActiveSelf(AskLifeButton.gameObject, false);
        }
	}
}
