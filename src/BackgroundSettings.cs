/*
 * Maps each BackgroundKind to a sprite and shows the chosen sprite on one SpriteRenderer. The
 * instance that ran Awake last is kept in a static field, and GetInstance returns null before any
 * Awake.
 */
using GameSpace;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BackgroundEntry
{
    public BackgroundKind backgroundKind;
    public Sprite image;
}

public class BackgroundSettings : MonoBehaviour {

    private static BackgroundSettings instance;

    public SpriteRenderer uiBackground;

    public List<BackgroundEntry> backgrounds;

    public static BackgroundSettings GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// Linear search where the first entry with a matching kind wins, so duplicate kinds are
    /// shadowed by earlier ones. A missing list or kind yields null.
    /// </summary>
    private Sprite GetImage(BackgroundKind backgroundKind)
    {
        if (backgrounds == null)
        {
            return null;
        }
        foreach (var entry in backgrounds)
        {
            if (entry.backgroundKind == backgroundKind)
            {
                return entry.image;
            }
        }

        return null;
    }

    public void Awake()
    {
        instance = this;
    }

    public void SetBackground(BackgroundKind backgroundKind)
    {

        if (uiBackground == null)
        {
            return;
        }

        var image = GetImage(backgroundKind);
        // An unknown kind, or an entry with no image, leaves the current sprite as it is.
        if (image == null)
        {
            return;
        }

        uiBackground.sprite = image;

    }
}
