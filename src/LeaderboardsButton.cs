/*
 * Opens the leaderboard UI on click, and shows itself only when leaderboards are enabled and
 * Auth.CanLoginWithGoogle is false; SyncInstance re-runs that check on the most recently awakened
 * button.
 */
using UnityEngine;

public class LeaderboardsButton : SimpleButton {
    static LeaderboardsButton instance;

    #region Default variables

    internal void DefaultFill()
    {
        
    }

    #endregion

    #region NGUI lifecycle

    void Awake()
    {
        DefaultFill();
        instance = this;
    }

    void OnDestroy()
    {
        // Clears the static reference only if it still points here, so destroying an older button
        // does not drop a newer one.
        if (instance == this)
            instance = null;
    }

    void Start()
    {
        Sync();
    }

    void OnClick()
    {
        OpenLeaderboards();
    }

    #endregion

    void OpenLeaderboards()
    {
        LeaderboardAchievementService.ShowUI();
    }

    private void SyncVisibility()
    {
        if (Integration.EnabledLeaderboards() && !Auth.CanLoginWithGoogle()) {
            NGUITools.SetActiveSelf (gameObject, true);
        } else {
            NGUITools.SetActiveSelf (gameObject, false);
        }
    }

    protected override void Sync()
    {
        SyncVisibility();
    }

    public static void SyncInstance()
    {
        if (instance != null)
            instance.Sync();
    }


}
