/*
 * Draws WaterFlow's subcell grid into a texture with one pixel per subcell, shown on a plane
 * prefab sized to the padded board. The fill hooks write the water colour with its alpha set to
 * the fill level and mark the texture dirty. ManualUpdate then uploads the texture once per frame,
 * and only when something changed.
 */
using UnityEngine;
using System;

public class WaterFlowShader : WaterFlow
{
    public GameObject planePrefab;
    public Color waterColor;
    Texture2D texture;

    MeshRenderer meshRenderer;

    override public void ManualStart(int width1, int height1, int beforex1, int beforey1, int afterx1, int aftery1, Func<int, int, bool> isAvailableCallback) {
        base.ManualStart(width1, height1, beforex1, beforey1, afterx1, aftery1, isAvailableCallback);
        // Example: a padded board of 10×12 cells gives a 60×72 texture.
        texture = new Texture2D(widthScaled, heightScaled);
        texture.wrapMode = TextureWrapMode.Clamp;
        // Centres the plane on the field, then shifts it vertically by half the difference between
        // the bottom and top padding.
        var plane = The.gameLogic.AddChild(planePrefab, Cell.GetTargetPosition(width1 / 2f - 0.5f, height1 / 2f - 0.5f) - new Vector3(0, (aftery1 - beforey1) * 0.5f, 0));
        plane.transform.localScale = new Vector3(width, -height * Cell.height);
        meshRenderer = plane.GetComponent<MeshRenderer>();
        meshRenderer.material.mainTexture = texture;
        meshRenderer.material.SetVector("Scale", new Vector4(width, height));

        // Starts fully transparent, so only the subcells reported by the hooks show water.
        for (var x = 0; x < widthScaled; x++) {
            for (var y = 0; y < heightScaled; y++) {
                texture.SetPixel(x, y, new Color(0, 0, 0, 0));
            }
        }
        texture.Apply();
        textureChanged = false;
    }

    /// <summary>
    /// WaterFlow passes the column as x and the row as y, which matches SetPixel's order.
    /// </summary>
    protected override void FillCellFull(int x, int y) {
        texture.SetPixel(x, y, new Color(waterColor.r, waterColor.g, waterColor.b, 1));
        textureChanged = true;
    }

    protected override void FillCellPartially(int x, int y, float t) {
        texture.SetPixel(x, y, new Color(waterColor.r, waterColor.g, waterColor.b, t));
        textureChanged = true;
    }

    protected override void OnFilledBigCell(int i, int j)
    {
    }

    bool textureChanged;

    /// <summary>
    /// Apply runs after base.ManualUpdate so that all pixel writes from the frame are uploaded in
    /// one go.
    /// </summary>
    public override void ManualUpdate()
    {
        base.ManualUpdate();

        if (textureChanged) {
            texture.Apply();
            textureChanged = false;
        }
    }
}
