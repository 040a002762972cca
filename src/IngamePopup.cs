using UnityEngine;

// A popup with a close button that fills itself in when it starts.
public class IngamePopup : IngamePopupGeneral
{
	public UIButton closeButton;

	void Start()
	{
		if (closeButton != null)
		{
			EventDelegate.Set(closeButton.onClick, Close);
		}
		ManualStart();
	}

	protected virtual void ManualStart()
	{
	}

	protected internal virtual bool AutofocusSetFromCode()
	{
		return false;
	}
}
