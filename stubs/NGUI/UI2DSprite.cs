// Stands in for NGUI's UI2DSprite (a widget showing a Unity Sprite; nothing is drawn).
using UnityEngine;

public class UI2DSprite : UIWidget
{
    [SerializeField] Sprite mSprite;

    public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }

    // Takes the sprite's own pixel size, and with it the sprite's aspect.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mSprite == null) return;
        mWidth = Mathf.RoundToInt(mSprite.rect.width);
        mHeight = Mathf.RoundToInt(mSprite.rect.height);
        if (mHeight != 0) aspectRatio = (float)mWidth / mHeight;
        SizeChanged();
    }
}
