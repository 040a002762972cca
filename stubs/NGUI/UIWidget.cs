// Stands in for NGUI's UIWidget (a rectangle on the GUI: colour, alpha, size, depth and aspect rule are kept; nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
        BasedOnHeight
    }

    public Color color = Color.white;
    public int depth;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public float aspectRatio = 1f;
    public bool autoResizeBoxCollider;

    public override float alpha { get { return color.a; } set { color.a = value; } }

    // Setting one side while the aspect is kept from it moves the other side along.
    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = value;
            if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
            SizeChanged();
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = value;
            if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
            SizeChanged();
        }
    }

    protected void SizeChanged()
    {
        if (keepAspectRatio == AspectRatioSource.Free && mHeight != 0) aspectRatio = (float)mWidth / mHeight;
        if (autoResizeBoxCollider) NGUITools.UpdateWidgetCollider(gameObject);
    }

    // Puts the widget on whole pixels; pictures also take their own pixel size.
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}
