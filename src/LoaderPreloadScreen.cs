/*
 * Shows a loading overlay that survives scene loads. _StartAnimation fades the background in, then
 * reveals the spinner and progress bar and calls LoadStarted. _EndAnimation fades the spinner and
 * background out after a one-second delay, then calls LoadFinished. Each subscriber action fires
 * just before the matching base callback.
 */
using System;
using UnityEngine;

public class LoaderPreloadScreen : PreloadScreen
{
    public UIWidget Background;
    public UIWidget Loader;
    public UIProgressBar LoadingProgress;
    public Action onAnimationCompleted;
    public Action onAnimationFinishCompleted;
    public static PreloadScreen instance = null;
    private float OpenAnimationTime = 0.5f;
    private float CloseAnimationTime = 0.4f;

    protected override void _StartAnimation()
    {
        // Detaching first lets DontDestroyOnLoad act on this object as a root, and with no parent
        // the local position is also the world position.
        transform.parent = null;
        DontDestroyOnLoad(transform.gameObject);
        transform.localPosition = new Vector3(20000, 20000, 20000);
        HideProgress();
        TweenAlpha anim = TweenAlpha.Begin(Background.gameObject, CloseAnimationTime, 1);
        anim.from = 0f;
        // This runs once the 0.4 s background fade ends, so the spinner and progress bar only
        // start appearing after the background is fully opaque.
        EventDelegate.Set(anim.onFinished, delegate()
        {
            if(onAnimationCompleted != null)
            {
                onAnimationCompleted();
            }
            ShowProgress();
            LoadStarted();
        }, true);
    }

    private void HideProgress()
    {
        this.Loader.alpha = 0;
        this.LoadingProgress.alpha = 0;
        SetProgress(0);
    }

    private void ShowProgress()
    {
        TweenAlpha alpha = TweenAlpha.Begin(Loader.gameObject, 0.3f, 1);
        alpha.from = 0;
        alpha = TweenAlpha.Begin(LoadingProgress.gameObject, 0.3f, 1);
        alpha.from = 0;
    }

    protected override void _EndAnimation()
    {
        CancelInvoke("EndAnimation");
        GuiBase.ResizeScreen();
        
        TweenAlpha alpha = TweenAlpha.Begin(this.Loader.gameObject, OpenAnimationTime, 0);
        TweenAlpha fadeBackground = TweenAlpha.Begin(Background.gameObject, OpenAnimationTime, 0);
        // Both fades wait one second, so with the 0.5 s duration the callback below fires about
        // 1.5 s after this method is called.
        alpha.delay = 1;
        fadeBackground.delay = 1;
        EventDelegate.Set(fadeBackground.onFinished, delegate()
        {
            if(onAnimationFinishCompleted != null)
            {
                onAnimationFinishCompleted();
            }
			LoadFinished();
        }, true);
    }

    protected override void _SetProgress(float progress)
    {
        if(LoadingProgress != null)
        {
            LoadingProgress.value = progress;
        }
    }
}
