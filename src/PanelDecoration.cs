/*
 * Anchors this object's UISprite to the nearest PanelBorder at one of nine positions: a corner,
 * the middle of an edge or the center. The position comes from the two anchor enums. Pixel offsets
 * come from anchorRect, or from anchorRectBig for Big borders. Afterwards, the depths of child
 * widgets are raised by the border's depth. A UISprite must be present, because its result is used
 * without a null check.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PanelDecoration : MonoBehaviour
{
	public enum HorizontalAnchor
	{
		Left,
		Center,
		Right
	}

	public enum VerticalAnchor
	{
		Top,
		Center,
		Bottom
	}
	
	
	public HorizontalAnchor anchorHorizontal;
	public VerticalAnchor anchorVertical;
	public Rect anchorRect;
	public Rect anchorRectBig;
	
	public bool apply;

	public void ApplyGuiSettings()
	{
		UISprite sprite = GetComponent<UISprite>();

		// The search covers this object and its ancestors. If no border is found, it logs an error
		// and returns before any anchoring.
		PanelBorder border = sprite.gameObject.GetComponentInParent<PanelBorder>();
		if (border == null)
		{
			Debug.LogError("PanelBorder not found!", sprite.gameObject);
			return;
		}
		
		Rect anchorRect = this.anchorRect;
		if (border.PanelType == PanelBorder.Type.Big)
		{
			anchorRect = anchorRectBig;
		}

		sprite.SetAnchor(border.gameObject);
		
		float leftKoef = 0f;
		float rightKoef = 0f;
		float topKoef = 0f;
		float bottomKoef = 0f;
		// The relative factor is 0 at the left or bottom edge, 0.5 at the center and 1 at the
		// right or top. Both sides of an axis share one factor, so the offsets alone set the
		// sprite's extent. Example: Right+Bottom gives left = right = 1 and top = bottom = 0.
		switch (anchorHorizontal)
		{
			case HorizontalAnchor.Left:
				switch (anchorVertical)
				{
					case VerticalAnchor.Top:
						leftKoef = 0f;
						rightKoef = 0;
						topKoef = 1;
						bottomKoef = 1;
						break;
					case VerticalAnchor.Center:
						leftKoef = 0f;
						rightKoef = 0;
						topKoef = .5f;
						bottomKoef = .5f;
						break;
					case VerticalAnchor.Bottom:
						leftKoef = 0f;
						rightKoef = 0;
						topKoef = 0;
						bottomKoef = 0;
						break;
				}
				break;
			case HorizontalAnchor.Center:
				switch (anchorVertical)
				{
					case VerticalAnchor.Top:
						leftKoef = .5f;
						rightKoef = .5f;
						topKoef = 1;
						bottomKoef = 1;
						break;
					case VerticalAnchor.Center:
						leftKoef = .5f;
						rightKoef = .5f;
						topKoef = .5f;
						bottomKoef = .5f;
						break;
					case VerticalAnchor.Bottom:
						leftKoef = .5f;
						rightKoef = .5f;
						topKoef = 0;
						bottomKoef = 0;
						break;
				}
				break;
			case HorizontalAnchor.Right:
				switch (anchorVertical)
				{
					case VerticalAnchor.Top:
						leftKoef = 1;
						rightKoef = 1;
						topKoef = 1;
						bottomKoef = 1;
						break;
					case VerticalAnchor.Center:
						leftKoef = 1;
						rightKoef = 1;
						topKoef = .5f;
						bottomKoef = .5f;
						break;
					case VerticalAnchor.Bottom:
						leftKoef = 1;
						rightKoef = 1;
						topKoef = 0;
						bottomKoef = 0;
						break;
				}
				break;
		}

		// The Rect fields serve as four offsets, not as a position and size: x for left, width for
		// bottom, y for right, height for top. Example: Right+Bottom with x -60, y -10, width 10
		// and height 60 places the sprite 10 to 60 pixels in from the border's right edge and 10
		// to 60 above its bottom.
		sprite.leftAnchor.Set(leftKoef, anchorRect.x);
		sprite.bottomAnchor.Set(bottomKoef, anchorRect.width);
		sprite.rightAnchor.Set(rightKoef, anchorRect.y);
		sprite.topAnchor.Set(topKoef, anchorRect.height);
		
		// The depth is added, not assigned, so each call raises it again. The loop includes this
		// sprite itself, and the border must carry a UIWidget.
		foreach (UIWidget widget in gameObject.GetComponentsInChildren<UIWidget>())
		{
			widget.depth += border.GetComponent<UIWidget>().depth;
		}
	}
}
