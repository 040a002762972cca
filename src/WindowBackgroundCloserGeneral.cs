using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shade behind a window, bigger than the screen: a click on it closes the window.
/// Of the windows open one over another only the top one's shade shows (in the colour of the shade it covers),
/// so that shades don't darken each other; when the top one goes, the one below gets its colour back.
/// </summary>
public abstract class WindowBackgroundCloserGeneral : ScreenSizeListener
{
    public bool closeOnClick = true;
    protected float originalAlpha = 1.0f;

    private static List<WindowBackgroundCloserGeneral> shown = new List<WindowBackgroundCloserGeneral>();
    private bool disabled;

    new protected void Awake()
    {
        DestroyColliderClones();
        GetNeededComponents();
        base.Awake();
    }

    void OnEnable()
    {
        WindowBackgroundCloserGeneral below = shown.Count > 0 ? shown[shown.Count - 1] : null;
        shown.Add(this);
        disabled = false;
        if (below != null)
        {
            SetSample(below);
            below.Disable();
        }
    }

    void OnDisable()
    {
        bool top = shown.Count > 0 && shown[shown.Count - 1] == this;
        shown.Remove(this);
        if (top && shown.Count > 0)
        {
            WindowBackgroundCloserGeneral below = shown[shown.Count - 1];
            below.SetSample(this);
            below.disabled = false;
        }
    }

    protected internal virtual void GetNeededComponents()
    {
    }

    protected internal virtual void DestroyColliderClones()
    {
    }

    protected override void OnResize()
    {
    }

    // Covered by another window's shade: shows nothing and closes nothing.
    protected internal virtual void Disable()
    {
        disabled = true;
    }

    public void Close()
    {
        if (disabled)
        {
            return;
        }
        IngamePopupGeneral popup = GetComponentInParent<IngamePopupGeneral>();
        if (popup != null)
        {
            popup.Close();
        }
    }

    protected internal abstract Color GetWidgetColor();

    protected internal abstract void SetSample(WindowBackgroundCloserGeneral windowBackgroundCloser);

    protected internal abstract GameObject GetWidgetObject();
}
