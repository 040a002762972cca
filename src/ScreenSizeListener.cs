using UnityEngine;

// An object that fits itself to the screen: when it wakes and whenever the screen's size changes.
public abstract class ScreenSizeListener : MonoBehaviour
{
    private int screenWidth;
    private int screenHeight;

    // Screen width to height.
    public static float GetScreenKoef()
    {
        return (float)Screen.width / Screen.height;
    }

    // A screen wider than high: the horizontal GUI.
    public static bool IsWide()
    {
        return GetScreenKoef() > 1.0f;
    }

    protected void Awake()
    {
        ApplyScreenSize();
    }

    void Update()
    {
        if (Screen.width != screenWidth || Screen.height != screenHeight)
        {
            ApplyScreenSize();
        }
    }

    internal void ApplyScreenSize()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        OnResize();
    }

    protected abstract void OnResize();
}
