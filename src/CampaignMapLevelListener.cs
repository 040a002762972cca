/*
 * Remembers the last awoken listener statically and forwards a campaign level's total index to
 * that instance's overridable int overload, which here only logs it.
 */
using UnityEngine;

public class CampaignMapLevelListener : MonoBehaviour
{
    private static CampaignMapLevelListener instance;
    private void Awake()
    {
        instance = this;
    }
    private void OnDestroy()
    {
        // Clear the shared reference only if it still points here, so destroying an older listener
        // leaves a newer registered one in place.
        if (instance == this)
        {
            instance = null;
        }
    }
    public void SetCurrentLevelIndex(CampaignLevelIndex campaignLevelIndex)
    {
        Debug.Log("Current level index for listener:" + campaignLevelIndex.GetTotalIndex());
        if (instance != null)
        {
            instance.SetCurrentLevelIndex(campaignLevelIndex.GetTotalIndex());
        }
    }
    protected virtual void SetCurrentLevelIndex(int level)
    {
        Debug.Log("Current level index for listener:" + level);
    }
}
