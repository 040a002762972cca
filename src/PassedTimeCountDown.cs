/*
 * Shows the time left as M:SS or H:MM:SS on every frame. It also calls the time panel's Sync about
 * once per second, using lastSecond to detect each new second.
 */
using UnityEngine;

public class PassedTimeCountDown : MonoBehaviour {

    private UILabel myLabel;
    public TimePanel timePanel;
    public float myTimer = 20f;
    private int lastSecond = -5;

    // Use this for initialization
    void Start() {
        if (GetComponent<UILabel>() != null) {
            myLabel = transform.GetComponent<UILabel>();
        } else {
            Debug.LogWarning("CountDown trebujet UILabel dlja raboti");
        }
    }

    // Update is called once per frame
    void Update() {
        // Remaining time is the game's limit minus the elapsed time; when it reaches zero or
        // below, every field stays 0.
        myTimer = The.gameLogic.TimeLimit - (float)The.gameLogic.passedTime;

        int hours = 0, minutes = 0, seconds = 0;

        if (myTimer > 0) {
            // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds.
            hours = Mathf.FloorToInt(myTimer / 3600);
            minutes = Mathf.FloorToInt(myTimer / 60 - hours * 60);
            seconds = Mathf.FloorToInt(myTimer - minutes * 60 - hours * 3600);
        }

        // A jump of more than one second in either direction resynchronises lastSecond.
        if ((lastSecond + 1) < seconds) {
            lastSecond = seconds;
        }

        if ((lastSecond - 1) > seconds) {
            lastSecond = seconds;
        }

        if (seconds == 0) {
            lastSecond = 59; // hard to care about minutes decrementing from gameplay
        }

        // When the tracked second arrives, the panel is synced and lastSecond is moved down, so
        // the next second triggers again.
        if (timePanel != null && lastSecond == seconds) {
            timePanel.Sync();
            lastSecond--;
        }

        // HH:MM:SS
        if (hours > 0) {
            myLabel.text = string.Format("{0:0}:{1}:{2}", hours, Utils.Format00(minutes), Utils.Format00(seconds));
        } else {
            myLabel.text = string.Format("{0:0}:{1}", minutes, Utils.Format00(seconds));
        }
    }
}
