/*
 * Keeps a group of CandySprite children consistent: in the editor Update calls Sync every frame
 * while not playing, and at runtime SetColor sets the alpha color and syncs. Sync makes each child
 * infer its kinds, recolors the single alpha, then has every child re-derive its sprite from it.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CandySpriteSet : MonoBehaviour
{
    private const int startColor = 1;
    private const int endColor = 6;
    public List<CandySprite> candies = new List<CandySprite>();
    [Range(startColor, endColor)] public int alphaColor;

    private void Update()
    {
        if (Application.isPlaying)
            return;

        Sync();
    }

    public void SetColor(ColorKind colorKind)
    {
        Debug.Log("Setting color for tutorial: " + colorKind);
        alphaColor = (int) colorKind;
        Sync();
    }

    private void Sync()
    {
        // Inactive children are included too, and the list is gathered only while it is empty.
        if (candies.Count == 0) candies = new List<CandySprite>(gameObject.GetComponentsInChildren<CandySprite>(true));

        if (candies.Count == 0) Debug.LogError("No candies found in spriteSet");

        foreach (var candy in candies) candy.CheckComponents();

        var alphaCount = 0;
        foreach (var candySprite in candies)
            if (candySprite.IsAlpha())
                alphaCount++;

        if (alphaCount == 1)
        {
            foreach (var candySprite in candies)
                if (candySprite.IsAlpha())
                {
                    // 0 means unset, so the alpha's current color is adopted.
                    if (alphaColor == 0)
                        alphaColor = NormalizeColor((int) candySprite.colorKind);

                    candySprite.colorKind = (ColorKind) alphaColor;
                }
        }
        else
        {
            Debug.Log("Found too many alphas: " + alphaCount);
        }

        foreach (var candySprite in candies) candySprite.SetSprite();
    }

    public static int NormalizeColor(int newColorKind)
    {
        // Colors run 1..6 and wrap once: 0 becomes 6 and 7 becomes 1, so inputs from -5 to 12 land
        // in range.
        if (newColorKind < startColor)
            newColorKind = endColor - (startColor - newColorKind) + 1;

        if (newColorKind > endColor)
            newColorKind = startColor + (newColorKind - endColor) - 1;
        return newColorKind;
    }

    public static int NormalizeColorOffset(int colorOffset)
    {
        Debug.Log("Offset: " + colorOffset);
        // 6 is the number of colors, so -3 becomes 3.
        if (colorOffset < 0) colorOffset = 6 + colorOffset;
        Debug.Log("Offset new: " + colorOffset);

        return colorOffset;
    }
}
