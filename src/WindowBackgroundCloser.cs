/*
 * Drives an NGUI widget and box collider as a backdrop behind a window by overriding hooks of
 * WindowBackgroundCloserGeneral. GetNeededComponents routes clicks to the inherited Close when
 * closeOnClick is set and makes sure a BoxCollider exists. OnResize sizes the widget to three
 * times the UI root and refits the collider. GetWidget caches the widget lazily and, on first
 * fetch, records its alpha in the inherited originalAlpha.
 */
using UnityEngine;

/// <summary>
/// NGUI-specific implementation of WindowBackgroundCloserGeneral.
/// The widget must be placed behind the whole window!
/// </summary>
[RequireComponent(typeof(UIWidget))]
[RequireComponent(typeof (BoxCollider))]
public class WindowBackgroundCloser : WindowBackgroundCloserGeneral
{
    BoxCollider boxCollider;
    private UIWidget uiWidget;

    protected internal override void GetNeededComponents()
    {
        base.GetNeededComponents();

        if (closeOnClick)
        {
            // Assigning onClick replaces any handler already on this listener rather than adding a
            // second one.
            UIEventListener.Get(gameObject).onClick = Close;
        }

        boxCollider = gameObject.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            boxCollider = gameObject.AddComponent<BoxCollider>();
        }
    }

    private void Close(GameObject go)
    {
        Close ();
    }

    protected override void OnResize()
    {
        base.OnResize();

        if (GetWidget() != null)
        {
            GetWidget().autoResizeBoxCollider = true;
            // For example, a 1280 by 720 root gives a widget of 3840 by 2160, truncated to int.
            GetWidget().width = (int) (GuiBase.GetUIRootWidth() * 3);   // a bit bigger than screen
            GetWidget().height = (int) (GuiBase.GetUIRootHeight() * 3);
        }

        if (boxCollider != null)
        {
            NGUITools.UpdateWidgetCollider(boxCollider.gameObject);
        }
    }

    protected internal override void DestroyColliderClones()
    {
        base.DestroyColliderClones();
        // Extra BoxColliders are removed one at a time until exactly one remains. DestroyImmediate
        // is needed because a deferred Destroy would leave the count unchanged and this loop would
        // never end.
        while (gameObject.GetComponents<BoxCollider>().Length > 1)
        {
            DestroyImmediate(gameObject.GetComponent<BoxCollider>());
        }
    }
   

    internal UIWidget GetWidget()
    {
        if (uiWidget == null)
        {
            uiWidget = GetComponent<UIWidget>();
            originalAlpha = uiWidget.color.a;
        }
        if (uiWidget == null)
        {
            Debug.LogError("uiWidget is null!", gameObject);
        }

        return uiWidget;
    }

    protected internal override void Disable()
    {
        GetWidget().alpha = 0;
        base.Disable();
    }

    protected internal override Color GetWidgetColor()
    {
        return GetWidget().color;
    }

    protected internal override void SetSample(WindowBackgroundCloserGeneral windowBackgroundCloser)
    {
        GetWidget().color = windowBackgroundCloser.GetWidgetColor();
        GetWidget().autoResizeBoxCollider = true;
        NGUITools.UpdateWidgetCollider(gameObject);
    }

    protected internal override GameObject GetWidgetObject()
    {
        return GetWidget() != null ? GetWidget().gameObject : null;
    }
}
