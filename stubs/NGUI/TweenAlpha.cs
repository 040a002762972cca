// Stands in for NGUI's TweenAlpha (fades the alpha of the object's widget or panel, or else its SpriteRenderer).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIRect rect = GetComponent<UIRect>();
            if (rect != null) return rect.alpha;
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            return sprite != null ? sprite.color.a : 1f;
        }
        set
        {
            UIRect rect = GetComponent<UIRect>();
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            if (rect != null) rect.alpha = value;
            else if (sprite != null) sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, value);
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    /// <summary>
    /// In this stub a zero duration only takes effect on the next Update, whereas NGUI's Begin
    /// applies the target alpha at once.
    /// </summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        return comp;
    }
}
