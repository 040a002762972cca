/*
 * Fits the attached orthographic camera to a design area of width:height whenever the screen is
 * resized. Optionally, it moves the camera so the design area stays at the bottom of the view. It
 * also publishes the leftover vertical strip as a percentage of screen height in a shared static.
 * The size must be set first, because the position and the strip height both read
 * orthographicSize. The component also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraHelper : ScreenSizeListener
{
    public bool toBottom;
    public int width = 1280;
    public int height = 720;
    public int cameraHeight = 9;

    public static float bannerPixelsPercent = 0;

    protected override void OnResize()
    {
        UpdateCameraSize();
        UpdateCameraPosition();
        // Example: orthoSize 12, cameraHeight 9 and Screen.height 1000 give y 3, scale 83.33, 250
        // pixels and a value of 25.
        bannerPixelsPercent = 100.0f * GetBannerPixelHeight() / Screen.height;
    }

    void UpdateCameraPosition()
    {
        if (toBottom)
        {
            float orthoSize = GetComponent<Camera>().orthographicSize;
            // The view spans y ± orthoSize, so this keeps the bottom edge at -cameraHeight and
            // puts any extra height above the design area.
            float y = orthoSize - cameraHeight;
            GetComponent<Camera>().transform.localPosition = new Vector3(0, y, -10);
        }
        else
        {
            GetComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
        }
    }

    void UpdateCameraSize()
    {
        float normalKoef = (float)width / height;
        float realKoef = ScreenSizeListener.GetScreenKoef();
        float orthoSize;
        // The camera only grows when the ratio from GetScreenKoef is below width/height. Example:
        // 1280/720 ≈ 1.778 against 1.333 gives 9 / 1.333 × 1.778 = 12; otherwise the size stays at
        // cameraHeight.
        if (normalKoef > realKoef)
        {
            orthoSize = (cameraHeight / realKoef) * normalKoef;
        }
        else
        {
            orthoSize = cameraHeight;
        }

        // Resets the viewport to the full screen so the size math applies to the whole display.
        GetComponent<Camera>().rect = new Rect(0, 0, 1, 1);
        GetComponent<Camera>().orthographicSize = orthoSize;
    }
    float GetBannerPixelHeight()
    {
        float orthoSize = GetComponent<Camera>().orthographicSize;
        float y = orthoSize - cameraHeight;
        float scale = Screen.height / orthoSize;
        float result = y * scale;
        return result;
    }
}
