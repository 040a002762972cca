/*
 * Buys one of three unlimited-lives store items, choosing the item from the configured duration.
 * Awake binds the click and, if a label is assigned, shows the item's localized price. A click
 * starts the purchase, refreshes resource listeners and closes the popup passed through SetPopup,
 * if there is one.
 */
using UnityEngine;

public class BuyUnlimitedLivesButton : MonoBehaviour
{
    public UIButton unlimitedButton;

    public UILabel price;

    public UnlimitedLivesType unlimitedLivesType;

    private IngamePopupGeneral popup;

    internal void SetPopup(IngamePopupGeneral popup)
    {
        this.popup = popup;
    }

    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        EventDelegate.Set(unlimitedButton.onClick, BuyUnlimited);
        if (price != null)
        {
            price.text = Payments.GetItemPriceLocalized(GetPurchaseKind());
        }
    }

    private PurchaseKind GetPurchaseKind()
    {
        switch (unlimitedLivesType)
        {
            case UnlimitedLivesType.Day1:
                return PurchaseKind.purchase_24h_unlimitedlives_playstore;
            case UnlimitedLivesType.Day3:
                return PurchaseKind.purchase_72h_unlimitedlives_playstore;
            case UnlimitedLivesType.Hour1:
                return PurchaseKind.purchase_1h_unlimitedlives_playstore;
            // Any other enum value falls back to the 24-hour item, so the price shown and the item
            // bought still match.
            default:
                return PurchaseKind.purchase_24h_unlimitedlives_playstore;
        }
    }

    private void BuyUnlimited()
    {
        Payments.Purchase(GetPurchaseKind());
        GuiBase.UpdateAllResourceListeners();
        Close();
    }

    private void Close()
    {
        if (popup != null)
        {
            popup.Close();
        }
    }

}
