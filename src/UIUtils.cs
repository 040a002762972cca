/*
 * Small UI helpers built on Unity and NGUI. They give the world size the main camera shows, switch
 * buttons on and off, play a growing, fading copy of a widget, and run delayed actions from a
 * coroutine on a throwaway object.
 */
using System;
using System.Collections;
using UnityEngine;

public static class UIUtils
{
	// The world height the main (orthographic) camera shows.
	public static float GetCameraHeight()
	{
		Camera camera = Camera.main;
		if (camera == null)
		{
			// Camera.main is null when no camera is tagged MainCamera, and zero is returned then.
			return 0f;
		}
		return camera.orthographicSize * 2f;
	}

	public static float GetCameraWidth()
	{
		Camera camera = Camera.main;
		if (camera == null)
		{
			return 0f;
		}
		// The width follows from the height times the aspect, e.g. height 10 at aspect 1.6 gives
		// 16.
		return GetCameraHeight() * camera.aspect;
	}

	public static Color SetColorAlpha(Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}

	public static void SetEnabled(UIButton button, bool enabled)
	{
		if (button == null)
		{
			return;
		}
		button.isEnabled = enabled;
	}

	public static void SetEnabled(Transform transform, bool enabled)
	{
		if (transform == null)
		{
			return;
		}
		// The true argument includes inactive children, so hidden buttons are switched too.
		foreach (UIButton button in transform.GetComponentsInChildren<UIButton>(true))
		{
			SetEnabled(button, enabled);
		}
	}

	// A copy of the object over it that grows and fades away: the "ghost" of a label or icon that has just changed.
	public static void AnimateGhost(GameObject target, float scale = 1.5f, float duration = 0.3f)
	{
		if (target == null || !target.activeInHierarchy)
		{
			return;
		}
		GameObject ghost = UnityEngine.Object.Instantiate(target, target.transform.parent, false);
		ghost.name = target.name + " Ghost";
		ghost.transform.localPosition = target.transform.localPosition;
		ghost.transform.localRotation = target.transform.localRotation;
		ghost.transform.localScale = target.transform.localScale;
		// Tweens copied from the target are removed so that only the grow and fade below drive the
		// ghost.
		foreach (UITweener tween in ghost.GetComponents<UITweener>())
		{
			UnityEngine.Object.DestroyImmediate(tween);
		}
		UIWidget widget = ghost.GetComponent<UIWidget>();
		if (widget != null)
		{
			// One depth above the target, so the ghost is drawn over it.
			widget.depth = widget.depth + 1;
		}

		TweenScale grow = TweenScale.Begin(ghost, duration, target.transform.localScale * scale);
		grow.from = target.transform.localScale;
		TweenAlpha fade = TweenAlpha.Begin(ghost, duration, 0f);
		// The ghost removes itself once the fade ends.
		EventDelegate.Set(fade.onFinished, delegate()
		{
			UnityEngine.Object.Destroy(ghost);
		}, true);
	}

	// Runs action after timeoutMs milliseconds; the wait ends with the scene unless dontDestroyOnLoad.
	public static void SetTimeout(Action action, int timeoutMs, string name, bool ignoreTimeScale = false, bool dontDestroyOnLoad = false)
	{
		GameObject go = new GameObject("Timeout " + name);
		if (dontDestroyOnLoad)
		{
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		TimeoutRunner runner = go.AddComponent<TimeoutRunner>();
		// Milliseconds become seconds, e.g. 1500 gives 1.5.
		runner.StartCoroutine(runner.Run(action, timeoutMs / 1000f, ignoreTimeScale));
	}

	private class TimeoutRunner : MonoBehaviour
	{
		internal IEnumerator Run(Action action, float seconds, bool ignoreTimeScale)
		{
			if (ignoreTimeScale)
			{
				// The realtime wait ignores Time.timeScale, so it still ends while the game is
				// paused at scale 0.
				yield return new WaitForSecondsRealtime(seconds);
			}
			else
			{
				yield return new WaitForSeconds(seconds);
			}
			// The object is scheduled for destruction before the action runs, so it goes even if
			// the action throws.
			Destroy(gameObject);
			if (action != null)
			{
				action();
			}
		}
	}
}
