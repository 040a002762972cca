using System;
using System.Collections.Generic;
using UnityEngine;

// The base of the game's popups: every open popup is counted (the game takes no input while one is shown and the
// popups waiting in IngamePopupQueue come after); Close destroys the popup and runs its close action.
// A popup is shown from its prefab in GuiSettings.popups, as a child of the scene's UIRoot.
public class IngamePopupGeneral : MonoBehaviour
{
	public static event Action onPopupCountChange;

	private static List<IngamePopupGeneral> popups = new List<IngamePopupGeneral>();

	protected Action onClose;
	private bool closed;
	private bool pausedGame;

	protected virtual void Awake()
	{
		popups.Add(this);
		OpenPopup.CollectOpenPopup(name);
		if (The.gameLogicAbstract != null && The.gameLogicAbstract.CanPopupsPauseGame())
		{
			pausedGame = true;
			The.gameLogicAbstract.PauseThis();
		}
		PopupCountChanged();
	}

	protected virtual void OnDestroy()
	{
		Remove();
	}

	private void Remove()
	{
		if (popups.Remove(this))
		{
			if (pausedGame && The.gameLogicAbstract != null)
			{
				The.gameLogicAbstract.UnpauseThis();
			}
			PopupCountChanged();
		}
	}

	private static void PopupCountChanged()
	{
		if (onPopupCountChange != null)
		{
			onPopupCountChange();
		}
	}

	public static bool PopupsShown()
	{
		return popups.Count > 0;
	}

	public static int GetAllPopupCount()
	{
		return popups.Count;
	}

	public static int GetVisiblePopupCount()
	{
		return popups.FindAll(p => p.gameObject.activeInHierarchy).Count;
	}

	public void Close()
	{
		if (closed)
		{
			return;
		}
		closed = true;
		ClosePopup.CollectClosePopup(name, ClosePopupReason.NONE);
		Remove();
		Destroy(gameObject);
		if (onClose != null)
		{
			onClose();
		}
		IngamePopupQueue.RunPopupQueue();
	}

	protected static void LoadWorldMap()
	{
		PreloadScreen.LoadScene(Scenes.WorldMap);
	}

	public static T GetPrefab<T>() where T : IngamePopupGeneral
	{
		GuiSettings settings = GuiSettings.GetInstance();
		if (settings != null)
		{
			foreach (IngamePopupGeneral popup in settings.popups)
			{
				T prefab = popup as T;
				if (prefab != null)
				{
					return prefab;
				}
			}
		}
		return null;
	}

	// A new popup of T from its prefab, closing with onClose; without a prefab onClose runs at once.
	public static T CreatePopup<T>(Action onClose) where T : IngamePopupGeneral
	{
		T prefab = GetPrefab<T>();
		if (prefab == null)
		{
			Debug.LogError("No popup prefab in GuiSettings for " + typeof(T));
			if (onClose != null)
			{
				onClose();
			}
			return null;
		}
		UIRoot root = FindObjectOfType<UIRoot>();
		GameObject go = root != null ? NGUITools.AddChild(root.gameObject, prefab.gameObject) : Instantiate(prefab.gameObject);
		T popup = go.GetComponent<T>();
		popup.onClose = onClose;
		return popup;
	}
}
