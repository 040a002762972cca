/*
 * Shows one screen at a time from a list of GameObjects, stepped with previous and next buttons or
 * by moving an NGUI progress bar. Add registers the screens hidden, sets the bar's step count and
 * wires the buttons. SetActive hides the current screen, shows the new one and moves the bar.
 * SetScroll maps a bar value back to a screen index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollToggleList : MonoBehaviour 
{
    public UIProgressBar progress;
    public UIButton prevButton;
    public UIButton nextButton;
    public Action onFinished;


    private int current = 0;
    private List<GameObject> screens = new List<GameObject>(); 

    /// <summary>
    /// While false, SetScroll ignores bar changes; SetActive clears it only while it moves the bar
    /// itself.
    /// </summary>
    bool enabledCallbacks = true;
    private void AddButton(GameObject item)
    {
        if (item != null)
        {
      
            screens.Add(item);
            NGUITools.SetActiveSelf(item, false);
        }
    }

    public void Add(List<GameObject> tutorials)
    {
        foreach (var item in tutorials)
        {
            AddButton(item);
        }
        // The step count uses the passed list, including any null entries that AddButton skipped.
        progress.numberOfSteps = tutorials.Count;
        SetActive(current);
        EventDelegate.Set(prevButton.onClick, Prev);
        EventDelegate.Set(nextButton.onClick, Next);
    }

    void Prev()
    {
        SetActive(current - 1);
    }

    void Next()
    {
        SetActive(current + 1);
    }

    public void SetScroll(float value)
    {
        // E.g. with 5 steps, a value of 0.6 gives round(2.4)=2.
        int index = (int)Mathf.Round(value * (progress.numberOfSteps - 1));
        if (enabledCallbacks)
        {
            SetActive(index);
        }
    }
    void SetActive(int newcurrent)
    {
        int count = screens.Count;
        // Stepping before the first screen changes nothing. Stepping past the last screen calls
        // onFinished and stops there when a callback is set; otherwise it wraps to the first
        // screen.
        if (newcurrent < 0)
        {
            newcurrent = count - 1;
            return;
        }
        else if (newcurrent >= count)
        {
            newcurrent = 0;
            if (onFinished != null)
            {
                onFinished();
                return;
            }
        }

        // At least one screen must be registered, because the current one is read before it is
        // hidden.
        var current_script = screens[current];
        NGUITools.SetActiveSelf(current_script, false);

        current = newcurrent;
        var current_script_new = screens[current];
        NGUITools.SetActiveSelf(current_script_new, true);

        enabledCallbacks = false;
        // The bar position is the index over the last index; e.g. index 1 of 3 screens gives 0.5,
        // and a single screen stays at 0.
        float part = count > 1 ? (float)current / (float)(count - 1) : 0f;
        progress.value = part;
        enabledCallbacks = true;
    }
}
