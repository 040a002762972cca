/*
 * Tracks remaining creme. Before a game the total is read from level data, and during one from the
 * game logic. SetNewCount copies it into newCount and into a virtual ItemCount of kind Creme1,
 * which is created once along with its sprite.
 */
using UnityEngine;

public class DestroyAllCremePanel : TargetItem {

    public UILabel leftCream;

    private  int GetTotalNoOfCream() {
        if (!GameLogicAbstract.GameInProgress())
        {
            return   currentLevelCod.GetTotalNoOfCreme();
        }

        return   The.gameLogic.TotalNoOfCreme;
    }

    public override void  SetNewCount() {
        newCount = GetTotalNoOfCream();
        GetVirtualItemCount().Count = newCount;
    }

    public override ItemCount GetVirtualItemCount() {
        if (virtualItemCount == null) {
            // The item kind is Creme1, while the count is the creme total from GetTotalNoOfCream.
            virtualItemCount = new ItemCount() { ItemKind = ItemKind.Creme1, Count = 0 };

            SetSprite(GameLogic.GetSprite(ItemKind.Creme1, ColorKind.None));
        }

        return   virtualItemCount;
    }

    public override void  SyncLabels() {
        if (leftCream != null) {
            // Shares the TargetsLeft text with other panels; at 0 or fewer the label takes
            // colorZero.
            leftCream.text = string.Format(Localization.Get("TargetsLeft"), currentCount);
            if (currentCount <= 0) {
                    leftCream.color = colorZero;
            } else{
                    leftCream.color = colorMany;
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
