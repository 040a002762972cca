/// <summary>
/// Gift message types with implicit values, from LIFE 0 through SEND 9.
/// </summary>
public enum GiftType
{
    LIFE,
    GIFT,
    ACCEPT,
    REJECT,
    UNLOCK,
    UNLOCK_ACCEPTED,
    MESSAGE,
    ITEM_REQUEST,
    ITEM_RESPONSE,
    SEND,
}
