using System;
using System.Collections;
using UnityEngine;

// Opens the popups that have no class of their own, from the prefabs set on it (it sits on the GuiSettings object): the shop.
public class PopupManager : MonoBehaviour
{
	public IngamePopupGeneral shopPopup;

	// Opens the shop (its buy buttons close it when used); onClose runs once it is closed
	public static void OpenShop(ShopFocusType focus, Action onClose)
	{
		PopupManager manager = FindObjectOfType<PopupManager>();
		if (manager == null || manager.shopPopup == null)
		{
			Debug.LogError("No shop popup to open on " + focus);
			return;
		}
		Debug.Log("Opening the shop on " + focus);
		UIRoot root = FindObjectOfType<UIRoot>();
		GameObject go = root != null ? NGUITools.AddChild(root.gameObject, manager.shopPopup.gameObject) : Instantiate(manager.shopPopup.gameObject);
		IngamePopupGeneral popup = go.GetComponent<IngamePopupGeneral>();
		foreach (BuyUnlimitedLivesButton button in go.GetComponentsInChildren<BuyUnlimitedLivesButton>(true))
		{
			button.SetPopup(popup);
		}
		if (onClose != null)
		{
			manager.StartCoroutine(WaitForClose(popup, onClose));
		}
	}

	private static IEnumerator WaitForClose(IngamePopupGeneral popup, Action onClose)
	{
		while (popup != null)
		{
			yield return null;
		}
		onClose();
	}
}
