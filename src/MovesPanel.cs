using UnityEngine;

// The moves left of a level with a move limit.
public class MovesPanel : MonoBehaviour
{
    public UILabel moves;

    public void Sync()
    {
        if (moves != null)
        {
            moves.text = The.gameLogic.LeftMoves.ToString();
        }
    }
}
