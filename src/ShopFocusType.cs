/// <summary>
/// Shop focus targets numbered 0 to 7, with None as the default.
/// </summary>
public enum ShopFocusType
{

    None = 0,
    Ruby = 1,
    Life = 2,
    PremiumAccount = 3,
    PremiumAccountSell = 4,
    Star = 5,
    Gold = 6,
    RemoveAds = 7
}
