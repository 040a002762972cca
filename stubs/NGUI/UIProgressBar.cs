// Stands in for NGUI's UIProgressBar (a bar holding a value from 0 to 1, in numberOfSteps steps when set; a change runs onChange; alpha fades its widgets).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    [SerializeField] float mValue = 1f;
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before == this.value) return;
            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    // The alpha of the bar's widgets (its own and its children's).
    public float alpha
    {
        get
        {
            UIWidget widget = GetComponentInChildren<UIWidget>(true);
            return widget != null ? widget.alpha : 1f;
        }
        set
        {
            foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true)) widget.alpha = value;
        }
    }
}
