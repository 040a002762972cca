/*
 * Opens the more-games popup on click or NGUI press, unless another in-game popup is already
 * showing.
 */
using UnityEngine;

public class OpenMoreGames : MonoBehaviour {
    void OnMouseDown()
    {
        if (IngamePopupGeneral.PopupsShown()) {
            return;
        }

        ZenmerexPopupMoreGames5.ShowPopup();
    }

    void OnPress(bool isPressed)
    {
        // Only the press-down edge counts, so releasing the press does not open the popup a second
        // time.
        if (isPressed)
            OnMouseDown();
    }
}
