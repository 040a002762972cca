/*
 * Scales this object uniformly so that the combined area of a group of sprites covers the whole
 * camera view, in edit mode as well as in play mode. ScreenSizeListener calls OnResize, which
 * leads to ResizeSpritesToScreen. That method fills the sprite list from the children when it is
 * empty, resets the scale, merges the sprites' world bounds and then picks a whole-number scale.
 * The merged bounds stay readable by other code in the assembly after each resize.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ScaleGroupToFill : ScreenSizeListener 
{
    public List<SpriteRenderer> background = new List<SpriteRenderer>();
    internal Bounds combinedBounds;
    private Transform resizedTransform;

    void Awake()
    {
        base.Awake();
    }

    void Resize()
    {
        ResizeSpritesToScreen();
    }

    protected override void OnResize()
    {
        Resize();
    }

    void ResizeSpritesToScreen()
    {
        if (Camera.main == null)
        {
            return;
        }
        if (resizedTransform == null)
        {
            resizedTransform = transform;
        }
        if (background == null)
        {
            background = new List<SpriteRenderer>();
        }
        // An empty list is refilled with every SpriteRenderer found on this object and its
        // children, so leaving the list empty makes the whole hierarchy the group.
        if (background != null && background.Count == 0)
        {
            background = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>());
        }
        if (background != null && background.Count == 1)
        {
            Debug.LogWarning("Maybe use ScaleToFill scrip[t isntead?", gameObject);
        }
        if (background != null && background.Count > 0)
        {
            // Renderer bounds are in world space, so the scale goes back to 1 before measuring;
            // otherwise the previous result would be measured again and compounded.
            resizedTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            combinedBounds = new Bounds();
            // The first non-null sprite seeds the bounds, because Encapsulate on a fresh Bounds
            // would also pull in the world origin.
            bool first = false;
            foreach (var item in background)
            {
                if (item != null)
                {
                    if (!first)
                    {
                        first = true;
                        combinedBounds = item.bounds;
                    }
                    combinedBounds.Encapsulate(item.bounds);
                }
            }
            float width = combinedBounds.size.x;
            float height = combinedBounds.size.y;

            float cameraHeight = UIUtils.GetCameraHeight();
            float cameraWidth = UIUtils.GetCameraWidth();
            // Ratios are rounded up to whole numbers; e.g. a 16 by 10 view over bounds of 5 by 4
            // gives ceil(3.2)=4 and ceil(2.5)=3.
            float geriauKoefX = Mathf.Ceil(cameraWidth / width);
            float geriauKoefY = Mathf.Ceil(cameraHeight / height);
            // NaN comes only from zero divided by zero, and such an axis falls back to a scale of
            // 1.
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
            // Both axes take the larger factor, so the group keeps its aspect while covering the
            // view; in the example above the scale becomes 4 on X and Y.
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

}
