/*
 * On each resize, sets the orthographic size of resizeCamera so an area of minWidth by minHeight
 * stays visible. resizeCamera falls back to this object's Camera. Nothing happens while
 * Camera.main is null or no camera is found.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraScaleFit : ScreenSizeListener
{
    public Camera resizeCamera;
    public float	minWidth = 9f;
    public float	minHeight = 16f;
    

    void Awake()
    {
        base.Awake();
    }

    void Resize()
    {
        ResizeCamera();
    }

    protected override void OnResize()
    {
        Resize();
    }

    void ResizeCamera()
    {
        if (Camera.main == null)
        {
            return;
        }

        if (resizeCamera == null)
        {
            resizeCamera = GetComponent<Camera>();
        }

        if (resizeCamera != null)
        {
            float screenRatio = ScreenSizeListener.GetScreenKoef();
            float minRatio = minWidth / minHeight;
            // If either ratio is NaN, it falls back to 1 so the division below still yields a
            // number.
            if (float.IsNaN(screenRatio))
            {
                screenRatio = 1f;
            }

            if (float.IsNaN(minRatio))
            {
                minRatio = 1f;
            }

            float n = minRatio / screenRatio;
            float size = minHeight / 2f;
            // Example: minRatio 9/16 = 0.5625 and screenRatio 0.5 give n 1.125 and size 9. Any
            // screenRatio of at least 0.5625 gives n ≤ 1 and keeps size at 8, which is half of
            // minHeight.
            if (n <= 1f)
            {
            }
            else
            {
                size = minHeight * n / 2f;
            }
            resizeCamera.orthographicSize = size;
        }
    }
}
