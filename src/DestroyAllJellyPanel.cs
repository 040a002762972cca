/*
 * Tracks remaining jellies. The total comes from level data before play and from the game logic
 * during play. SetNewCount writes it into newCount and the virtual Jelly item count, and
 * SyncLabels shows currentCount on the labels.
 */
using UnityEngine;

public class DestroyAllJellyPanel : TargetItem {

    public UILabel leftJellies;

    private  int GetTotalNoOfJellies() {
        if (!GameLogicAbstract.GameInProgress()){
            return   currentLevelCod.GetTotalNoOfJellies();
        }

        return   The.gameLogic.TotalNoOfJellies;
    }

    public override void  SetNewCount() {
        newCount = GetTotalNoOfJellies();
        GetVirtualItemCount().Count = newCount;
    }

    /// <summary>
    /// Always returns Jelly1, so the panel icon is the Jelly1 cell sprite whatever jelly kinds the
    /// board holds.
    /// </summary>
    private  CellKind GetTargetJellyCellKind() {
        return   CellKind.Jelly1;
    }

    public override ItemCount GetVirtualItemCount() {
        if (virtualItemCount == null) {
            virtualItemCount = new ItemCount() { ItemKind = ItemKind.Jelly, Count = 0 };

            // Unlike the item-based panels, the icon comes from the cell sprite lookup
            // GetSpriteCell.
            SetSprite(GameLogic.GetSpriteCell(GetTargetJellyCellKind(), ColorKind.None));
        }

        return virtualItemCount;
    }

    public override void  SyncLabels() {
        if (leftJellies != null) {
            leftJellies.text = string.Format(Localization.Get("GlassLeft"),currentCount);
            if (currentCount <= 0) {
                leftJellies.color = colorZero;
            } else {
                leftJellies.color = colorMany;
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
