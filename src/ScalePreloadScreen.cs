/*
 * This loading overlay zooms its background from 21 times its size down to normal on start, and
 * back out to 21 times while fading on end. Unlike the alpha-only overlay, LoadStarted waits until
 * the spinner has also faded in, about 0.7 s after start. LoadFinished runs when the zoom-out
 * ends, after any onAnimationFinishCompleted subscriber.
 */
using System;
using UnityEngine;

public class ScalePreloadScreen : PreloadScreen
{
    public UIWidget Loader;
    public UIWidget ScaledBackground;
    public UIProgressBar LoadingProgress;
    public Action onAnimationCompleted;
    public Action onAnimationFinishCompleted;
    private float OpenAnimationTime = 0.5f;
    private float CloseAnimationTime = 0.4f;

    protected override void _StartAnimation()
    {
        transform.parent = null;
        DontDestroyOnLoad(transform.gameObject);
        transform.localPosition = new Vector3(20000, 20000, 20000);
        HideProgress();
        TweenScale anim = TweenScale.Begin(ScaledBackground.gameObject, CloseAnimationTime, Vector3.one);
        anim.from = Vector3.one * 21;
        anim.method = UITweener.Method.EaseIn;
        EventDelegate.Set(anim.onFinished, delegate()
        {
            if(onAnimationCompleted != null)
            {
                onAnimationCompleted();
            }
            // LoadStarted is passed along rather than called here, so ShowProgress runs it from
            // the spinner's 0.3 s fade-in callback.
            ShowProgress(LoadStarted);
        }, true);
    }

    private void HideProgress()
    {
        this.Loader.alpha = 0;
        // Only the progress bar's own widget is hidden, and a bar without a UIWidget component is
        // left as it is.
        UIWidget progressWidget = this.LoadingProgress.GetComponent<UIWidget>();
        if (progressWidget != null)
            progressWidget.alpha = 0;
        SetProgress(0);
    }

    private void ShowProgress(Action startLoading)
    {
        TweenAlpha alpha = TweenAlpha.Begin(Loader.gameObject, 0.3f, 1);
        alpha.from = 0;
        TweenAlpha alpha2 = TweenAlpha.Begin(LoadingProgress.gameObject, 0.3f, 1);
        alpha2.from = 0;
        EventDelegate.Set(alpha.onFinished, delegate()
        {
            if (startLoading != null)
            {
                startLoading();
            }
        }, true);      
    }

    protected override void _EndAnimation()
    {
        CancelInvoke("EndAnimation");
        GuiBase.ResizeScreen();
        
        TweenAlpha alpha = TweenAlpha.Begin(this.Loader.gameObject, OpenAnimationTime, 0);
        TweenAlpha scaleAlpha = TweenAlpha.Begin(ScaledBackground.gameObject, OpenAnimationTime, 0);
        // The zoom-out and both fades share the 0.5 s duration, so the background is fully
        // transparent when it reaches 21 times its size and the callback fires.
        TweenScale scaleBackground = TweenScale.Begin(ScaledBackground.gameObject, OpenAnimationTime, Vector3.one*21);
        scaleBackground.from = Vector3.one;
        scaleBackground.method = UITweener.Method.EaseIn;
        EventDelegate.Set(scaleBackground.onFinished, delegate()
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
