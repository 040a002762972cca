/*
 * Shows the score objective as current score over target score, with a progress bar and a colour
 * change. The target comes from the world map's level modifier when one overrides it, and
 * otherwise from the level config.
 */
using UnityEngine;

public class ScoresPanel : TargetItem {

    public UILabel score;
    public UISlider progress;   

    /// <summary>
    /// A null level gives 0. Otherwise the strategy's modifier wins unless it returns
    /// ScoreNotModified, and the fallback is levelConfig.TargetScore.
    /// </summary>
    public int GetTargetScore(LevelConfigAbstract levelConfig) {
        
        if (levelConfig == null) {
            return 0;
        }

        WorldMapLogic worldMap = WorldMapLogic.GetInstance();
        if (worldMap != null) {
            LevelModifierStrategyAbstract strategy = worldMap.LevelModifierStrategy;
            if (strategy != null) {
                LevelModifier modifier = strategy.GetLevelModifier(levelConfig.levelParameters.campaign, levelConfig.levelParameters.index, levelConfig);
                if (modifier != null) {
                    int scores = modifier.GetScores(levelConfig);
                    if (scores != LevelModifier.ScoreNotModified) {
                        return scores;
                    }
                }
            }
        }
        return levelConfig.TargetScore;
    }

    private int GetCurrentScore() {

        // Before the level starts or after it ends, the score reads as 0.
        bool inProgress = GameLogicAbstract.GameInProgress();

        if (!inProgress) {
            // level not started or finished
            return 0;
        }

        return (int)The.gameLogic.score;
    }

    public override void SetNewCount() {
        newCount = GetCurrentScore();
        // The virtual item's Count holds the target score.
        GetVirtualItemCount().Count = GetTargetScore(currentLevel);
    }

    public override ItemCount GetVirtualItemCount() {
        if (virtualItemCount == null) {
            // Created lazily, so the "Score" sprite is set only once.
            virtualItemCount = new ItemCount { ItemKind = ItemKind.Score, Count = 0 };
            SetSprite("Score");
        }
        return virtualItemCount;
    }

    public override void SyncLabels() {

        int scores = GetTargetScore(currentLevel);

        if (progress != null) {
            // The fraction of the target reached, for example 1500 out of 3000 gives 0.5.
            progress.value = GetCurrentScore() / (float) scores;
        }

        if (score != null) {

            ScorePanel.SetScore(score, GetCurrentScore(), "{0}/" + scores);

            // The label turns from colorZero to colorMany once currentCount reaches the target.
            if (currentCount < scores) {
                score.color = colorZero;
            } else {
                score.color = colorMany;
            }
        }

        if (count != null) {
            ScorePanel.SetScore(count, GetCurrentScore(), "{0}/" + scores);

            if (currentCount < scores) {
                count.color = colorZero;
            } else {
                count.color = colorMany;
            }
        }

    }

}
