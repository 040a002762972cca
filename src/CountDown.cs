/*
 * SetTimer fixes an end time on the real-time clock, so time scale doesn't slow it. Update redraws
 * the label once per interval. The sync action fires once, on the first redraw that finds no time
 * left.
 */
using System;
using UnityEngine;

// A label counting down to zero (H:MM:SS, or M:SS under an hour); when the time runs out the sync action runs.
public class CountDown : MonoBehaviour
{
    public UILabel label;

    private float endTime;
    private float updateInterval = 1f;
    private float nextUpdate;
    private bool running;
    private Action syncAction;

    void Awake()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
    }

    public void SetTimer(float seconds, int updateIntervalMs = 1000)
    {
        endTime = Time.realtimeSinceStartup + seconds;
        updateInterval = updateIntervalMs / 1000f;
        // A zero or negative time shows 0:00 and never fires the action.
        running = seconds > 0f;
        Sync();
    }

    public void SetSyncAction(Action action)
    {
        syncAction = action;
    }

    void Update()
    {
        if (Time.realtimeSinceStartup >= nextUpdate)
        {
            Sync();
        }
    }

    private void Sync()
    {
        nextUpdate = Time.realtimeSinceStartup + updateInterval;
        // Rounded up, so 0.2 s left still shows 0:01 and the action waits for true zero.
        int left = Mathf.CeilToInt(Mathf.Max(0f, endTime - Time.realtimeSinceStartup));

        if (label != null)
        {
            int hours = left / 3600;
            // For 3725 s this gives hours 1, minutes 2 and seconds 5.
            int minutes = left / 60 % 60;
            int seconds = left % 60;
            if (hours > 0)
            {
                label.text = string.Format("{0:0}:{1}:{2}", hours, Utils.Format00(minutes), Utils.Format00(seconds));
            }
            else
            {
                label.text = string.Format("{0:0}:{1}", minutes, Utils.Format00(seconds));
            }
        }

        if (running && left <= 0)
        {
            // Cleared first, so the action runs once and can restart the timer itself.
            running = false;
            if (syncAction != null)
            {
                syncAction();
            }
        }
    }
}
