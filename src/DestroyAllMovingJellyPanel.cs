/*
 * Tracks remaining moving jellies. The total is read from level data when no game is running and
 * from the game logic otherwise. It is copied into newCount and the virtual MovingJelly item
 * count, and SyncLabels shows it in the zero or remaining colour.
 */
using UnityEngine;

public class DestroyAllMovingJellyPanel : TargetItem {

	public UILabel leftJellies;

	private int GetTotalNoOfMovingJellies() {
		if (!GameLogicAbstract.GameInProgress ()) {
			return currentLevelCod.GetTotalNoOfMovingJellies ();
		}

		return The.gameLogic.TotalNoOfMovingJellies;
	}

    public override void SetNewCount()
    {
        newCount = GetTotalNoOfMovingJellies();
        GetVirtualItemCount().Count = newCount;
    }

    public override ItemCount GetVirtualItemCount()
    {
        if (virtualItemCount == null)
        {
            virtualItemCount = new ItemCount() { ItemKind = ItemKind.MovingJelly, Count = 0 };

            // The icon comes from the cell sprite lookup, as in the jelly panel, not from the item
            // lookup.
            SetSprite(GameLogic.GetSpriteCell(CellKind.MovingJelly, ColorKind.None));
        }

        return virtualItemCount;
    }

    public override void  SyncLabels() {
        if (leftJellies != null) {
            leftJellies.text = string.Format(Localization.Get("TargetsLeft"),currentCount);
            if (currentCount <= 0) {
                leftJellies.color = colorZero;
            } else {
                leftJellies.color = colorMany;
            }
        }

        if (count != null) {
            // The number label shows currentCount and turns colorZero at 0 or below.
            count.text = currentCount.ToString();
            if (currentCount <= 0) {
                count.color = colorZero;
            } else {
                count.color = colorMany;
            }

        }
    }
}
