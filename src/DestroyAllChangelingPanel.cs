/*
 * Tracks remaining changelings. SetNewCount reads the total from level data when no game is
 * running, or from the live game logic otherwise. It writes the total into the virtual item count,
 * which GetVirtualItemCount builds once with the AnyChangeling sprite; SyncLabels then shows
 * currentCount.
 */
using UnityEngine;

public class DestroyAllChangelingPanel : TargetItem {

    public UILabel leftChangelings;

    private  int GetTotalNoOfChangelings() {
        if (!GameLogicAbstract.GameInProgress()) {
            return currentLevelCod.GetTotalNoOfChangelings();
        }

        return   The.gameLogic.TotalNoOfChangelings;
    }

    /// <summary>
    /// Assigns the same total to newCount and to the virtual item's Count, so both agree after the
    /// call.
    /// </summary>
    public override void SetNewCount()
    {
        newCount = GetTotalNoOfChangelings();
        GetVirtualItemCount().Count = newCount;
    }

    public override ItemCount GetVirtualItemCount() {
        if (virtualItemCount ==null) {
            virtualItemCount =  new ItemCount() { ItemKind = ItemKind.AnyChangeling, Count= 0 };

            SetSprite(GameLogic.GetSprite(ItemKind.AnyChangeling, ColorKind.None));
        }

        return  virtualItemCount;
    }

    public override void SyncLabels()
    {
        if (leftChangelings != null)
        {
            leftChangelings.text = string.Format(Localization.Get("TargetsLeft"), currentCount);
            if (currentCount <= 0)
            {
                leftChangelings.color = colorZero;
            }
            else
            {
                leftChangelings.color = colorMany;
            }
        }

        if (count != null)
        {
            count.text = currentCount.ToString();
            // A count of zero or below takes colorZero; any positive count takes colorMany.
            if (currentCount <= 0)
            {
                count.color = colorZero;
            }
            else
            {
                count.color = colorMany;
            }
        }
    }
}
