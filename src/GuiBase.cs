using System;
using UnityEngine;

public static class GuiBase
{
	private const int TextDepth = 1000;

	// The camera that draws the GUI: the one under the scene's UIRoot, else the main one.
	public static Camera GuiCamera
	{
		get
		{
			UIRoot root = GetUIRoot();
			Camera camera = root != null ? root.GetComponentInChildren<Camera>() : null;
			return camera != null ? camera : Camera.main;
		}
	}

	private static UIRoot GetUIRoot()
	{
		return UnityEngine.Object.FindObjectOfType<UIRoot>();
	}

	// The GUI's height and width in its own pixels (as UIRoot scales it).
	public static float GetUIRootHeight()
	{
		UIRoot root = GetUIRoot();
		return root != null ? root.activeHeight : Screen.height;
	}

	public static float GetUIRootWidth()
	{
		return GetUIRootHeight() * Screen.width / Screen.height;
	}

	// Every screen-fitted object fits itself to the screen again.
	public static void ResizeScreen()
	{
		foreach (ScreenSizeListener listener in UnityEngine.Object.FindObjectsOfType<ScreenSizeListener>())
		{
			listener.ApplyScreenSize();
		}
	}

	public static void UpdateAllResourceListeners()
	{
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			IResourcesListener listener = behaviour as IResourcesListener;
			if (listener != null)
			{
				listener.UpdateResources();
			}
		}
	}

	// The maker's own ad: its more-games window.
	public static void ShowBigHouseAds()
	{
		ZenmerexPopupMoreGames5.ShowPopup();
	}

	// A big text in the middle of the screen that pops up, stays, then fades; onFinished runs when it is gone.
	public static void SpawnBigText(string text, Action onFinished, float duration)
	{
		UILabel label = AddLabel("BigText", text, Color.white);
		TweenScale show = TweenScale.Begin(label.gameObject, duration * 0.25f, Vector3.one);
		show.from = Vector3.zero;
		TweenAlpha hide = TweenAlpha.Begin(label.gameObject, duration * 0.25f, 0f);
		hide.delay = duration * 0.75f;
		EventDelegate.Set(hide.onFinished, delegate()
		{
			UnityEngine.Object.Destroy(label.gameObject);
			if (onFinished != null)
			{
				onFinished();
			}
		}, true);
	}

	// The scores won at a world position, in the colour of the candy that won them, fading away there.
	public static void SpawnColoredText(Vector3 worldPosition, int scores, int colorKind)
	{
		UILabel label = AddLabel("ScoreText", scores.ToString(), GetTextColor((ColorKind)colorKind));
		Camera guiCamera = GuiCamera;
		if (Camera.main != null && guiCamera != null)
		{
			Vector3 position = guiCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(worldPosition));
			position.z = label.transform.position.z;
			label.transform.position = position;
		}
		TweenAlpha hide = TweenAlpha.Begin(label.gameObject, 0.5f, 0f);
		hide.delay = 0.5f;
		EventDelegate.Set(hide.onFinished, delegate()
		{
			UnityEngine.Object.Destroy(label.gameObject);
		}, true);
	}

	private static UILabel AddLabel(string name, string text, Color color)
	{
		GameObject go = new GameObject(name);
		UIRoot root = GetUIRoot();
		if (root != null)
		{
			go.transform.parent = root.transform;
			go.layer = root.gameObject.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		UILabel label = go.AddComponent<UILabel>();
		label.text = text;
		label.color = color;
		label.depth = TextDepth;
		return label;
	}

	private static Color GetTextColor(ColorKind colorKind)
	{
		switch (colorKind)
		{
			case ColorKind.Green0:
				return Color.green;
			case ColorKind.Red1:
				return Color.red;
			case ColorKind.Yellow2:
				return Color.yellow;
			case ColorKind.Violet3:
				return new Color(0.6f, 0.2f, 0.9f);
			case ColorKind.Orange4:
				return new Color(1f, 0.55f, 0f);
			case ColorKind.Blue5:
				return Color.blue;
			default:
				return Color.white;
		}
	}
}
