/*
 * Handles the VIP requirement on a level's unlock controls after the base sync. If the requirement
 * is met, the VIP purchase button is hidden and the unlock button shown; if not, the VIP button is
 * wired to buy a premium account. Levels without a VIP requirement hide the button.
 */
using UnityEngine;

public class LevelRequirementsButtonVip : LevelRequirementsButton
{
    public UIButton VipButton;
    public UILabel vipButtonLabel;

    public override void DisableButton()
    {
        Debug.Log("Hiding:" + VipButton.name, VipButton.gameObject);
        UIUtils.SetEnabled(VipButton, false);
    }

    public override void Sync(LevelConfigAbstract newCurrentLevelConfig)
    {
        base.Sync(newCurrentLevelConfig);
        if (levelRequirements.IsVip())
        {
            if (levelRequirements.FitsVip(newCurrentLevelConfig.levelParameters.campaign, newCurrentLevelConfig.levelParameters.index))
            {
                if (VipButton != null)
                {
                    NGUITools.SetActive(VipButton.gameObject, false);
                }
                ShowAndEnableUnlockButton();
            }
            else
            {
                if (VipButton != null)
                {
                    // EventDelegate.Set replaces any earlier click handlers, so repeated syncs
                    // leave a single purchase handler.
                    EventDelegate.Set(VipButton.onClick, () =>
                    {
                        Payments.Purchase(PurchaseKind.premium_account);
                    });
                }
                if (levelRequirements.Fits(newCurrentLevelConfig))
                {
                    DisableButton();
                }
            }
        }
        else
        {
            HideButton();
        }
    }
}
