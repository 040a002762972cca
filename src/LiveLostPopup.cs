using System;
using UnityEngine;

// The level is lost (and its life with it): why; retry plays it again, close runs the close action (else goes to the world map).
public class LiveLostPopup : IngamePopup
{
	public UILabel reasonLabel;
	public UIButton retryButton;

	private LostCondition lostCondition;

	public static void ShowPopup(LostCondition lostCondition, Action closeButtonAction)
	{
		LiveLostPopup popup = CreatePopup<LiveLostPopup>(closeButtonAction ?? LoadWorldMap);
		if (popup != null)
		{
			popup.lostCondition = lostCondition;
		}
	}

	protected override void ManualStart()
	{
		if (reasonLabel != null)
		{
			reasonLabel.text = Localization.Get(lostCondition.ToString());
		}
		if (retryButton != null)
		{
			EventDelegate.Set(retryButton.onClick, Retry);
		}
	}

	private void Retry()
	{
		onClose = The.scenesLogic.Replay;
		Close();
	}
}
