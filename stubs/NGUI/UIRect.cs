// Stands in for NGUI's UIRect (base of widgets and panels: alpha and the four anchors).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // Where one side of the rectangle is tied to: a fraction of the target's side plus pixels.
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.RoundToInt(absolute);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    // Ties all four sides to the edges of go, so the rectangle spans it.
    public void SetAnchor(GameObject go)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.Set(0f, 0f);
        rightAnchor.Set(1f, 0f);
        bottomAnchor.Set(0f, 0f);
        topAnchor.Set(1f, 0f);
    }
}
