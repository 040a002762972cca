using System;

// A change made to a level by the world map's strategy; a target score of ScoreNotModified keeps the level's own.
[Serializable]
public class LevelModifier
{
    public const int ScoreNotModified = 0;

    public int targetScore = ScoreNotModified;

    public virtual int GetScores(LevelConfigAbstract level)
    {
        return targetScore;
    }
}
