/*
 * Goal badge for a water-reach level; its Sync replaces the counter logic and never calls the base
 * version.
 */
using UnityEngine;

public class WaterReachTargetPanel : TargetItem
{
    public GameObject optionalIcon;

    public override void Sync()
    {
        if (The.gameLogic.gameStarted)
        {
            CheckOtherConditions();
            // While water reaches a gate during play, every sync replays the collected animation.
            if (The.gameLogic.GetReachedGateByWater(false) != null && !The.gameLogic.gameEnded)
            {
                CollectedAnimation();
            }
        }
    }

    public void CheckOtherConditions()
    {
        if (The.level.WinCondition == WinCondition.WaterReachFinish)
        {
            NGUITools.SetActive(optionalIcon, true);
        }
    }
}
