/// <summary>
/// Popup close reasons, with NONE as 0 and so the default value.
/// </summary>
public enum ClosePopupReason
{

    NONE = 0,
    X = 1,
    Button = 2,
    Back = 3,
}
