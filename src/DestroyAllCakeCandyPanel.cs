/*
 * Tracks how many cakes remain. The count comes from the level data before a game starts and from
 * the running game logic afterwards. It is stored in a lazily created virtual ItemCount and shown
 * on one or two labels, coloured by whether any remain.
 */
using UnityEngine;

public class DestroyAllCakeCandyPanel : TargetItem {

    public UILabel leftPyramids;

    private  int GetTotalNoOfPyramids() {
        if (!GameLogicAbstract.GameInProgress()) {
            return   currentLevelCod.GetTotalNoOfCakes();
        }

        return   The.gameLogic.TotalNoOfCakes;
    }

    public override void  SetNewCount() {
        newCount = GetTotalNoOfPyramids();
        GetVirtualItemCount().Count = newCount;
    }


    /// <summary>
    /// Created on the first call with Count 0; the sprite is set only then, so later calls return
    /// the same object.
    /// </summary>
    public override ItemCount GetVirtualItemCount() {
        if (virtualItemCount == null) {
            virtualItemCount = new ItemCount() { ItemKind = ItemKind.Cake, Count=0 };

            SetSprite(GameLogic.GetSprite(ItemKind.Cake, ColorKind.None));
        }

        return   virtualItemCount;
    }

    public override void  SyncLabels() {
        if (leftPyramids != null) {
            // With currentCount 3 the localized format is filled with 3; a count of 0 or below
            // takes colorZero.
            leftPyramids.text = string.Format(Localization.Get("PyramidsLeft"), currentCount);
            if (currentCount <= 0) {
                leftPyramids.color = colorZero;
            } else {
                leftPyramids.color = colorMany;
            }
        }

        if (count != null) {
            count.text = currentCount.ToString();
            if (currentCount <= 0) {
                count.color = colorZero;
            } else {
                count.color = colorMany;
            }
        }
    }
}
