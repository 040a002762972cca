// Stands in for NGUI's UITweener (base of the tweens: moves a value from "from" to "to" over duration seconds of frames, then runs onFinished; or loops).
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut
    }

    public enum Style
    {
        Once,
        Loop
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool started;
    float startTime;
    float factor;

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!started)
        {
            started = true;
            startTime = time + delay;
        }
        if (time < startTime) return;
        factor += duration > 0f ? delta / duration : 1f;
        if (style == Style.Loop && factor > 1f) factor -= Mathf.Floor(factor);
        if (style == Style.Once && factor >= 1f)
        {
            factor = 1f;
            Sample(factor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else Sample(factor, false);
    }

    // Puts the value where the eased factor (0 at "from", 1 at "to") says.
    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn) f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        else if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
        else if (method == Method.EaseInOut) f = f - Mathf.Sin(2f * Mathf.PI * f) / (2f * Mathf.PI);
        OnUpdate(f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Back to "from"; it waits its delay again.
    public void ResetToBeginning()
    {
        started = false;
        factor = 0f;
        Sample(factor, false);
    }

    public void PlayForward() { enabled = true; }

    // The tween T of go (added when missing), set to play once from the start over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.started = false;
        comp.duration = duration;
        comp.factor = 0f;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}
