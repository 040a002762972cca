/*
 * Reports the board scroll wanted, taken from the followed cell, against the candies holder's
 * current shift.
 */
using UnityEngine;

public partial class GameLogic
{
  void GetScrollStatus(out Vector2 need, out Vector2 current)
  {
    need = new Vector2(-followColumn, followRow);
    Vector3 shift = CandiesHolder.transform.localPosition - originalCandiesHolderPosition;
    current = new Vector2(shift.x, shift.y / Cell.height);
  }
}
