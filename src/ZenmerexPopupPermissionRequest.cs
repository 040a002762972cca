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
		ZenmerexPopupPermissionRequest popup = PrefabConfig.InstantiatePopup<ZenmerexPopupPermissionRequest>();
		if (popup == null)
		{
			return false;
		}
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
