/*
 * Creates the popup and wires its buttons: button i opens gameUrls[i], the pairing stops at the
 * shorter of the two arrays, and the close button, when set, closes the popup.
 */
using UnityEngine;

// The maker's other games: a button for each, opening its store page.
public class ZenmerexPopupMoreGames5 : IngamePopupGeneral
{
    public UIButton[] gameButtons;
    public string[] gameUrls;
    public UIButton closeButton;

    public static void ShowPopup()
    {
        ZenmerexPopupMoreGames5 popup = CreatePopup<ZenmerexPopupMoreGames5>(null);
        if (popup == null)
        {
            return;
        }
        for (int i = 0; i < popup.gameButtons.Length && i < popup.gameUrls.Length; i++)
        {
            // Copied to a local so that each click handler keeps its own URL rather than the
            // shared loop index.
            string url = popup.gameUrls[i];
            EventDelegate.Set(popup.gameButtons[i].onClick, delegate() { Utils.OpenURL(url); });
        }
        if (popup.closeButton != null)
        {
            EventDelegate.Set(popup.closeButton.onClick, delegate() { popup.Close(); });
        }
    }
}
