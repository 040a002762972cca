using System;
using UnityEngine;

// Tells why the game asks for a permission before the system asks for it; its button goes on to the asking.
public class ZenmerexPopupPermissionRequest : IngamePopupGeneral
{
	public UIButton okButton;

	private Action onAccept;

	// False when there is no such popup to show (the caller asks at once then).
	public static bool ShowPopup(Action onAccept)
	{
		if (GetPrefab<ZenmerexPopupPermissionRequest>() == null)
		{
			return false;
		}
		ZenmerexPopupPermissionRequest popup = CreatePopup<ZenmerexPopupPermissionRequest>(null);
		popup.onAccept = onAccept;
		EventDelegate.Set(popup.okButton.onClick, popup.Accept);
		return true;
	}

	private void Accept()
	{
		Close();
		if (onAccept != null)
		{
			onAccept();
		}
	}
}
