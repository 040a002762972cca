// Stands in for NGUI's UIToggle (a checkbox or tab: keeps its value, a click flips it, a change, and its start, run onChange; one of a group is on at a time).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public int group;
    [SerializeField] bool mIsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool value
    {
        get { return mIsActive; }
        set
        {
            if (mIsActive == value) return;
            mIsActive = value;
            if (value && group != 0)
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                    if (other != this && other.group == group) other.value = false;
            Notify();
        }
    }

    // On start the toggle tells its listeners the state it starts in.
    void Start() { Notify(); }

    void Notify()
    {
        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }

    // A toggle of a group stays on when clicked again; another one of the group turns it off.
    void OnClick()
    {
        if (!enabled || (group != 0 && mIsActive)) return;
        value = !mIsActive;
    }
}
