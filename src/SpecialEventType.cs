/// <summary>
/// Special event types numbered 0 to 3, with SALE_POPUP as the default.
/// </summary>
public enum SpecialEventType
{

    SALE_POPUP = 0,
    FAST_REFILL = 1,
    ITEM_BONUS = 2,
    VIDEO_AD = 3
}
