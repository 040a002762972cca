using System.Collections.Generic;
using UnityEngine;

// The score of the game on the screen: its label, a bar filled up to the score of the third star and the stars reached.
public class ScorePanel : MonoBehaviour
{
    public UILabel score;
    public UIProgressBar progressBarReal;
    public List<GameObject> stars = new List<GameObject>();

    public static void SetScore(UILabel label, int score, string format)
    {
        label.text = string.Format(format, score);
    }

    public void Sync()
    {
        int current = (int)The.gameLogic.score;

        if (score != null)
        {
            SetScore(score, current, "{0}");
        }

        if (progressBarReal != null)
        {
            progressBarReal.value = current / (float)Mathf.Max(1, The.level.GetNeededScoreFor(3));
        }

        for (int i = 0; i < stars.Count; i++)
        {
            NGUITools.SetActive(stars[i], current >= The.level.GetNeededScoreFor(i + 1));
        }
    }
}
