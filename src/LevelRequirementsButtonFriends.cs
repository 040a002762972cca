/*
 * Drives a level-requirement button whose requirement is a friend count. Sync runs the base sync
 * first, then hides the button when the requirement is not friend-based. If the friend count is
 * met, it shows the unlock button; otherwise it shows invite buttons. Those invite buttons are
 * created once and reused, and they route through Invite to a login or invite popup.
 */
using System;
using UnityEngine;

public class LevelRequirementsButtonFriends : LevelRequirementsButton
{
    public UILabel friendsPanelName;
    public UILabel friendsPanelDescr;
    public UIButton InviteFriendsButton;

    public InviteButtons inviteButtons;

    /// <summary>
    /// Only disables the invite button and does not call the base implementation.
    /// </summary>
    public override void DisableButton()
    {
        Debug.Log("Hiding:" + InviteFriendsButton.name, InviteFriendsButton.gameObject);
        UIUtils.SetEnabled(InviteFriendsButton, false);
    }

    public override void Sync(LevelConfigAbstract newCurrentLevelConfig)
    {
        base.Sync(newCurrentLevelConfig);

        if (levelRequirements.IsFriends())
        {
            if (levelRequirements.FitsFriends())
            {
                // The field stays null until an unmet sync creates the buttons, so there may be
                // nothing to hide.
                if (inviteButtons != null)
                {
                    NGUITools.SetActive(inviteButtons.gameObject, false);
                }

                ShowAndEnableUnlockButton();
            }
            else
            {
                if (inviteButtons == null)
                {
                    // Created on the first unmet sync and kept for later syncs.
                    inviteButtons = InviteButtons.Generate(this.gameObject, this.InviteFriendsButton, Invite);
                }

                inviteButtons.SyncInviteButton(Invite);

                
                // When Fits passes for this config despite the friend shortfall, the invite button
                // is disabled.
                if (levelRequirements.Fits(newCurrentLevelConfig))
                {
                    DisableButton();
                }
            }

            // The format gets the current friend count followed by the required count.
            friendsPanelName.text = String.Format(Localization.Get("friendsPanelName"), Friends.GetFriendsCount(), levelRequirements.GetFriends());
            friendsPanelDescr.text = String.Format(Localization.Get("friendsPanelDescr"), levelRequirements.GetFriends());
        }
        else
        {
            HideButton();
        }
    }

    private void Invite()
    {
        // Login comes first, and InviteFriends is passed as the popup's callback.
        if (Auth.CanLogin())
        {
            LoginPopup.ShowPopup(InviteFriends, false);
        }
        else if (Friends.IsFriendsSupported())
        {
            InviteFriends();
        }
        else
        {
            Debug.LogError("Leaderboards disabled/Friends disabled/Login disabled");
            SmallItemPopup.ShowPopup(Icons.Warning, "Friends not supported!", null);
        }
    }

    private void InviteFriends()
    {
        InviteFriendsPopup.ShowPopup(null, false);
    }
}
