using UnityEngine;

// The time left of a level with a time limit, as m:ss.
public class TimePanel : MonoBehaviour
{
    public UILabel time;

    public static string FormatTime(int seconds)
    {
        return string.Format("{0:0}:{1}", seconds / 60, Utils.Format00(seconds % 60));
    }

    public void Sync()
    {
        if (time != null)
        {
            time.text = FormatTime(The.gameLogic.TimeLeft);
        }
    }
}
