/*
 * Score amounts are kept as static, writable fields that game code reads when items are killed,
 * activated or collected; MovingJelly.Kill, for example, awards movingJellyKill. ScoreAction pairs
 * a score threshold with a callback, and such pairs are held in the static ScoreActions list.
 */
using System.Collections.Generic;

public class ScoreAction {
    public int NeededScores;
    public System.Action action;
}

public static class ScoresSetup {

    /// <summary>
    /// Delay in seconds, by its name the time before a combo resets.
    /// </summary>
    public const float ResetComboDelay = 1.0f;

    public static List<ScoreAction> ScoreActions = new List<ScoreAction>();

    public static int normalCandyKill = 60;
    public static int fantikCandyKill = 540;
    public static int jellyKill = 1000;
    public static int movingJellyKill = 1000;
    public static int cageKill = 300;
    public static int chocolateKill = 20;
    public static int bonusCandyKill = 200;
    public static int lineCandyActivate = 120;
    public static int fantikCandyActivate = 200;
    public static int universalCandyActivate = 200;
    public static int cakeCandyHurt = 1000;
    public static int cakeCandyKill = 10000;
    public static int harvestCandyCollect = 10000;
    public static int harvestWaterCandyCollect = 10000;
    public static int cremeStateKill = 1000;
    public static int bombStateDefused = 1000;
    public static int flowerFlooded = 1000;
}
