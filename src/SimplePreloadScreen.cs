/*
 * Fades the whole panel in over 0.5 s before calling LoadStarted, and out over 0.5 s before
 * calling LoadFinished. Progress updates are ignored.
 */
using UnityEngine;

public class SimplePreloadScreen : PreloadScreen
{
    protected override void _StartAnimation()
    {
		// Zeroing the panel alpha first makes the fade-in start from transparent.
		GetComponent<UIPanel>().alpha = 0f;
		TweenAlpha alpha = TweenAlpha.Begin(gameObject, 0.5f, 1f);
		EventDelegate.Set(alpha.onFinished, new EventDelegate.Callback(LoadStarted), true);
    }

    protected override void _EndAnimation()
    {
		TweenAlpha alpha = TweenAlpha.Begin(gameObject, 0.5f, 0f);
		EventDelegate.Set(alpha.onFinished, new EventDelegate.Callback(LoadFinished), true);
    }

    protected override void _SetProgress(float progress)
    {
    }
}
