using UnityEngine;

// The moves and the time left of a level with both limits.
public class TimeMovesPanel : MonoBehaviour
{
    public UILabel moves;
    public UILabel time;

    public void Sync()
    {
        if (moves != null)
        {
            moves.text = The.gameLogic.LeftMoves.ToString();
        }
        if (time != null)
        {
            time.text = TimePanel.FormatTime(The.gameLogic.TimeLeft);
        }
    }
}
