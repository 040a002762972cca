// Stands in for NGUI's TweenColor (moves the colour of the object's widget, SpriteRenderer or LensFlare).
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) return widget.color;
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            if (sprite != null) return sprite.color;
            LensFlare flare = GetComponent<LensFlare>();
            return flare != null ? flare.color : Color.white;
        }
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            LensFlare flare = GetComponent<LensFlare>();
            if (widget != null) widget.color = value;
            else if (sprite != null) sprite.color = value;
            else if (flare != null) flare.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }

    /// <summary>
    /// In this stub a zero duration changes the colour on the next Update; NGUI's Begin sets it at
    /// once and turns the tween off.
    /// </summary>
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        return comp;
    }
}
