/*
 * Tracks remaining chocolate. The total comes from level data outside a game or from the game
 * logic during one. It feeds both newCount and the lazily built Chocolate ItemCount, whose sprite
 * is set when it is created.
 */
using UnityEngine;

public class DestroyAllChocolatePanel : TargetItem {

    public UILabel leftChockolate;

    private  int GetTotalNoOfChocolate() {
        if (!GameLogicAbstract.GameInProgress()){
            return   currentLevelCod.GetTotalNoOfChocolate();
        }

        return The.gameLogic.TotalNoOfChocolate;
    }

    public override void SetNewCount()
    {
        newCount = GetTotalNoOfChocolate();
        GetVirtualItemCount().Count = newCount;
    }

    public override ItemCount GetVirtualItemCount() {
        if (virtualItemCount ==null) {
            virtualItemCount =  new ItemCount() { ItemKind = ItemKind.Chocolate, Count = 0 };

            SetSprite(GameLogic.GetSprite(ItemKind.Chocolate, ColorKind.None));
        }

        return virtualItemCount;
    }

    public override void  SyncLabels() {
        if (leftChockolate != null) {
            // The localized format gets currentCount, not newCount; the label turns colorZero at 0
            // or below.
            leftChockolate.text = string.Format(Localization.Get("ChockolateLeft"),currentCount);
            if (currentCount <= 0) {
                    leftChockolate.color = colorZero;
            }else{
                    leftChockolate.color = colorMany;
            }
        }

        // The plain count label is optional too; each label is updated only when it is assigned.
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
