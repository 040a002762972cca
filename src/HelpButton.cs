/*
 * Shows the tutorial popup when its UIButton is clicked, and on Start hides its own GameObject
 * unless TutorialPopup reports that a popup exists.
 */
using UnityEngine;

public class HelpButton : SimpleButton
{
    public UIButton helpButton;

    internal void DefaultFill()
    {
        if (helpButton == null)
            helpButton = GetComponent<UIButton>();
    }

    #region Unity lifecycle

    void Awake()
    {
        DefaultFill();
        // Without a UIButton on this object, the error is logged and the click handler is never
        // attached.
        if (helpButton == null)
        {
            Debug.LogError("No helpButton found!");
            return;
        }
        EventDelegate.Set(helpButton.onClick, ShowTutorialPopup);
    }

    void Start()
    {
        Sync();
    }

    #endregion

    private void ShowTutorialPopup()
    {
        TutorialPopup.ShowPopup(null);
    }

    void SyncVisibility()
    {
        NGUITools.SetActiveSelf(gameObject, TutorialPopup.PopupExists());
    }

    protected override void Sync()
    {
        SyncVisibility();
    }
}
