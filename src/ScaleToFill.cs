/*
 * Scales a background so that it covers the whole screen without distortion, in edit mode as well
 * as in play mode. On each OnResize from ScreenSizeListener it runs three resizers in turn: one
 * for a SpriteRenderer, one for a MeshRenderer with a textured material and one for an NGUI
 * UIWidget. Each resizer takes the component from this object when its field is empty. The sprite
 * and mesh resizers both write through the shared resizedTransform, so when both renderers sit on
 * one transform, the mesh result is the one left. The widget resizer turns screen pixels into NGUI
 * units using the UIRoot found above this object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleToFill : ScreenSizeListener 
{
    public SpriteRenderer background;
    public MeshRenderer backgroundMesh;
    public UIWidget backgroundWidget;

    /// <summary>
    /// Found by a parent search on the first widget resize and reused after that.
    /// </summary>
    private UIRoot uiRoot;
    private Transform resizedTransform;

    void Awake()
    {
        base.Awake();
    }

    void Resize()
    {
        ResizeSpriteToScreen();
        ResizeMeshToScreen();
        ResizeWidgetToScreen();
    }

    protected override void OnResize()
    {
        Resize();
    }

    void ResizeSpriteToScreen()
    {
        if (Camera.main == null)
        {
            return;
        }
        if (background == null)
        {
            background = GetComponent<SpriteRenderer>();
        }
        if (background != null)
        {
            resizedTransform = background.transform;
        }
        if (resizedTransform == null)
        {
            resizedTransform = transform;
        }
        // A renderer with no sprite leaves the current scale as it is.
        if (background != null && background.sprite != null)
        {
            // Resetting first keeps each result independent of the scale left by the previous
            // resize.
            resizedTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            float width = background.sprite.bounds.size.x;
            float height = background.sprite.bounds.size.y;
            float cameraHeight = UIUtils.GetCameraHeight();
            float cameraWidth = UIUtils.GetCameraWidth();
            float worldScreenHeight = cameraHeight;
            float worldScreenWidth = cameraWidth;
            // Ratios of the camera view to the sprite's size on each axis, that is, the scale at
            // which the sprite would exactly match that side.
            float geriauKoefX = worldScreenWidth / width;
            float geriauKoefY = worldScreenHeight / height;
            if (float.IsNaN(geriauKoefX))
            {
                geriauKoefX = 1.0f;
            }
            if (float.IsNaN(geriauKoefY))
            {
                geriauKoefY = 1.0f;
            }
            float outX = geriauKoefX;
            float outY = geriauKoefY;
            // Both axes take the larger ratio, so the sprite covers the view and overflows on one
            // side; e.g. a 4 by 2 sprite under a 10 by 8 view gives 2.5 and 4, so the scale is 4
            // on both axes and the sprite spans 16 by 8.
            if (geriauKoefX > geriauKoefY)
            {
                outY = geriauKoefX;
            }
            if (geriauKoefX < geriauKoefY)
            {
                outX = geriauKoefY;
            }

            resizedTransform.localScale = new Vector3(outX, outY, 1.0f);
        }
    }

    void ResizeMeshToScreen()
    {
        if (Camera.main == null)
        {
            return;
        }
        if (backgroundMesh == null)
        {
            backgroundMesh = GetComponent<MeshRenderer>();
        }
        if (backgroundMesh != null)
        {
            resizedTransform = backgroundMesh.transform;
        }
        if (resizedTransform == null)
        {
            resizedTransform = transform;
        }
        if (backgroundMesh != null && backgroundMesh.sharedMaterial != null && backgroundMesh.sharedMaterial.mainTexture != null)
        {
            resizedTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            
            // Only the texture's pixel proportions matter below; its absolute size does not.
            int textureWidth = backgroundMesh.sharedMaterial.mainTexture.width;
            int textureHeight = backgroundMesh.sharedMaterial.mainTexture.height;

            float resizeFromX = 1.0f;
            float resizeFromY = 1.0f;

            // The longer texture side gets 1 and the shorter side gets its fraction of it, so a
            // 200 by 100 texture gives 1 on X and 0.5 on Y.
            if (textureWidth > textureHeight)
            {
                resizeFromY = (float)textureHeight / (float)textureWidth;
            }
            else
            {
                resizeFromX = (float)textureWidth / (float)textureHeight;
            }

            float cameraHeight = UIUtils.GetCameraHeight();
            float cameraWidth = UIUtils.GetCameraWidth();
            // With the 200 by 100 texture and a 16 by 10 view, this gives ceil(16/1)=16, and the
            // next line gives ceil(10/0.5)=20; these become the Y and X factors below.
            float worldScreenHeight = Mathf.Ceil(cameraWidth / resizeFromX);
            float worldScreenWidth = Mathf.Ceil(cameraHeight / resizeFromY);

            float geriauKoefX = worldScreenWidth;
            float geriauKoefY = worldScreenHeight;
            
            
            float outX = geriauKoefX;
            float outY = geriauKoefY;
            // The larger factor is used on both axes, so the example gives 20 and 20, and
            // multiplying back the texture ratios gives a final scale of 20 by 10.
            if (geriauKoefX > geriauKoefY)
            {
                outY = geriauKoefX;
            }
            if (geriauKoefX < geriauKoefY)
            {
                outX = geriauKoefY;
            }

            resizedTransform.transform.localScale = new Vector3(outX * resizeFromX, outY * resizeFromY, 1.0f);
        }
    }

    void ResizeWidgetToScreen()
    {
        if (backgroundWidget == null)
        {
            backgroundWidget = GetComponent<UIWidget>();
        }
        if (backgroundWidget != null)
        {
            if (uiRoot == null)
            {
                uiRoot = NGUITools.FindInParents<UIRoot>(this.transform);
            }
            if (uiRoot == null)
            {
                // Without a UIRoot there is no scaling style to convert with, so the widget is
                // left unchanged.
                return;
            }
            // Divisor from screen pixels to NGUI units; it stays 1 for any scaling style not
            // handled below.
            float resizeFrom = 1;
            switch (uiRoot.scalingStyle)
            {
                case UIRoot.Scaling.Flexible:
                    {
                        float minimumHeight = uiRoot.minimumHeight;
                        float maximumHeight = uiRoot.maximumHeight;
                        // Flexible returns 1 unless the screen height falls outside the root's
                        // height range; e.g. a screen height of 2000 with a maximum of 1536 raises
                        // the lower bound to about 1.30, which the clamp returns.
                        float resizeMin = Mathf.Clamp(1f, Screen.height / maximumHeight, Screen.height / minimumHeight);
                        resizeFrom = resizeMin;
                        break;
                    }
                case UIRoot.Scaling.Constrained:
                    {
                        float manualWidth = uiRoot.manualWidth;
                        float manualHeight = uiRoot.manualHeight;
                        // Constrained takes the smaller of the width and height ratios; e.g. a
                        // 1920 by 1080 screen against 1280 by 720 gives 1.5.
                        float resizeMin = Mathf.Min((float)Screen.width / manualWidth, Screen.height / manualHeight);
                        resizeFrom = resizeMin;
                        break;
                    }
                case UIRoot.Scaling.ConstrainedOnMobiles:
                    {
                        float manualWidth = uiRoot.manualWidth;
                        float manualHeight = uiRoot.manualHeight;
                        float resizeMin = Mathf.Min(Screen.width / manualWidth, Screen.height / manualHeight);
                        resizeFrom = resizeMin;
                        break;
                    }
            }
            float initialAspect = backgroundWidget.aspectRatio;
            float currentAspect = 1.0f;
            // resizeTo is the value from ScreenSizeListener.GetScreenKoef and is compared with the
            // widget's own aspect ratio below.
            float resizeTo = ScreenSizeListener.GetScreenKoef();
            switch (backgroundWidget.keepAspectRatio)
            {
                case UIWidget.AspectRatioSource.Free:
                    {
                        // Both sides come straight from the screen size in NGUI units; with the
                        // 1.5 divisor above, a 1920 by 1080 screen gives 1280 by 720.
                        backgroundWidget.width =(int) Mathf.Ceil(Screen.width / resizeFrom);
                        backgroundWidget.height = (int)Mathf.Ceil(Screen.height / resizeFrom);
                        break;
                    }
                case UIWidget.AspectRatioSource.BasedOnWidth:
                    {
                        // The width is enlarged only when the widget's aspect exceeds resizeTo,
                        // and then by their quotient; e.g. aspect 2 against 1.5 gives 1.33, so a
                        // 1920 pixel width with divisor 1.5 becomes ceil(1706.7)=1707.
                        if (initialAspect > resizeTo)
                        {
                            currentAspect = initialAspect / resizeTo;
                        }

                        backgroundWidget.width = (int)Mathf.Ceil(Screen.width / resizeFrom * currentAspect);
                        break;
                    }
                case UIWidget.AspectRatioSource.BasedOnHeight:
                    {
                        // The height grows only when the widget's aspect is below resizeTo, by
                        // resizeTo over that aspect; otherwise the factor stays 1.
                        if (initialAspect < resizeTo)
                        {
                            currentAspect = resizeTo / initialAspect;
                        }
                        backgroundWidget.height = (int)Mathf.Ceil(Screen.height / resizeFrom * currentAspect);
                        break;
                    }
            }
        }
    }
}
