/*
 * Uses a uGUI Image and Button as a backdrop behind a window: the Button carries the click that
 * calls the inherited Close, and the Image is sized and faded. GetNeededComponents makes sure a
 * Button exists, and OnResize sets the Image's sizeDelta to three times the UI root. GetWidget
 * caches the Image lazily and, on first fetch, records its alpha in originalAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// uGUI-specific implementation of WindowBackgroundCloserGeneral.
/// The widget must be placed behind the whole window!
/// </summary>
[RequireComponent(typeof(Image))]
[RequireComponent(typeof (Button))]
public class WindowBackgroundCloserUGUI : WindowBackgroundCloserGeneral
{
    private Button button;
    private Image uiWidgetImage;

    protected internal override void GetNeededComponents()
    {
        base.GetNeededComponents();

        button = gameObject.GetComponent<Button>();
        if (button == null)
        {
            button = gameObject.AddComponent<Button>();
        }

        if (closeOnClick)
        {
            // Clearing the listeners first stops repeated calls from registering Close more than
            // once.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(Close);
        }
    }

    protected override void OnResize()
    {
        base.OnResize();

        if (GetWidget() != null)
        {
            GetWidget().rectTransform.sizeDelta = new Vector2(GuiBase.GetUIRootWidth() * 3, GuiBase.GetUIRootHeight() * 3);   // a bit bigger than screen
        }
    }

    protected internal override void DestroyColliderClones()
    {
        base.DestroyColliderClones();
        // DestroyImmediate removes each extra Button at once, so the count drops and the loop
        // stops at one.
        while (gameObject.GetComponents<Button>().Length > 1)
        {
            DestroyImmediate(gameObject.GetComponent<Button>());
        }
    }
   

    private Image GetWidget()
    {
        if (uiWidgetImage == null)
        {
            uiWidgetImage = GetComponent<Image>();
            originalAlpha = uiWidgetImage.color.a;
        }
        if (uiWidgetImage == null)
        {
            Debug.LogError("uiWidget is null!", gameObject);
        }

        return uiWidgetImage;
    }

    protected internal override void Disable()
    {
        GetWidget().color = UIUtils.SetColorAlpha(GetWidget().color, 0);
        base.Disable();
    }

    protected internal override Color GetWidgetColor()
    {
        return GetWidget().color;
    }

    protected internal override void SetSample(WindowBackgroundCloserGeneral windowBackgroundCloser)
    {
        // Copies the other closer's whole colour, including its alpha, onto this Image.
        GetWidget().color = windowBackgroundCloser.GetWidgetColor();
    }

    protected internal override GameObject GetWidgetObject()
    {
        return GetWidget() != null ? GetWidget().gameObject : null;
    }
}
