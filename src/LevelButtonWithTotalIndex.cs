/*
 * Names and binds a level button by one running level number across all campaigns. The total index
 * is resolved to a campaign and level, and that pair is passed to the inner level button. If the
 * index resolves to nothing, the button is hidden.
 */
using UnityEngine;

public class LevelButtonWithTotalIndex : LevelButtonLoaderUnityAbstract
{
    public int totalIndex;

    /// <summary>
    /// With totalIndex 7 and subLevelIndex 2 this gives "LevelButtonLoaderUnity7_2"; with
    /// subLevelIndex 0 the suffix is dropped, giving "LevelButtonLoaderUnity7".
    /// </summary>
    protected override string GenerateDesiredButtonName()
    {
        if (subLevelIndex > 0)
        {
            return "LevelButtonLoaderUnity" + totalIndex + "_" + subLevelIndex;
        }
        return "LevelButtonLoaderUnity" + totalIndex;
    }

    public override void SetLevelToInternalLevelButton()
    {
        // The second argument is true only outside play mode, so the lookup is told when it runs
        // in the editor.
        var campaignLevelIndex = CampaignLevelIndex.GetCampaignLevelIndex(totalIndex, !Application.isPlaying);
        if (campaignLevelIndex != null)
        {
            levelButton.SetCampaignAndLevelIndex(campaignLevelIndex.campaign, campaignLevelIndex.levelIndex, subLevelIndex);
        }
        else NGUITools.SetActiveSelf(levelButton.gameObject, false);
    }

    public override int GetTotalLevelIndex()
    {
        return totalIndex;
    }
}
