/*
 * Sets a UISprite's sprite name from an item kind and a color. When colorKind is None,
 * CheckComponents first infers both by matching the current sprite name against every
 * GameLogic.GetSprite combination. A sprite without parentCandy is the alpha and shows its own
 * color, and any other sprite shows its parent's color shifted by colorOffset, wrapped into the
 * valid range.
 */
using System;
using UnityEngine;

public class CandySprite : MonoBehaviour {
	public ColorKind colorKind;
	public ItemKind itemKind;
	public UISprite sprite;

	public CandySprite parentCandy;
	[Range(-1, 5)]
	public int colorOffset = -1;

	internal void CheckComponents()
	{
		if (colorKind == ColorKind.None)
		{
			if (sprite == null)
			{
				sprite = GetComponent<UISprite>();
			}

			if (sprite != null)
			{
				foreach (ItemKind item in Enum.GetValues(typeof(ItemKind)))
				{
					foreach (ColorKind color in Enum.GetValues(typeof(ColorKind)))
					{
						var spriteName = GameLogic.GetSprite(item, color);
						if (sprite.spriteName == spriteName)
						{
							itemKind = item;
							colorKind = color;
							break;
						}
					}
				}
			}
		}

		SetSprite();
	}

	internal void SetSprite()
	{
		if (parentCandy == null)
		{
			if (itemKind == ItemKind.None)
			{
				Debug.Log("Unknown color or item kind", gameObject);
			}
			else
			{
				if (sprite != null)
				{
					sprite.spriteName = GameLogic.GetSprite(itemKind, colorKind);
					SetName();
				}
			}
		}
		else
		{
			if (itemKind == ItemKind.None)
			{
				Debug.Log("Unknown color or item kind", gameObject);
			}
			else
			{
				DetectOffset();

				if (sprite != null)
				{
					// With parent color 5 and offset 3, the sum 8 wraps to 2, restoring this
					// sprite's own color.
					var colorInt = CandySpriteSet.NormalizeColor((int) parentCandy.colorKind + (colorOffset));
					var colorKind = (ColorKind) colorInt;
					sprite.spriteName = GameLogic.GetSprite(itemKind, colorKind);
					SetName();
				}
			}
		}
	}

	private void SetName()
	{
		sprite.gameObject.name = (IsAlpha() ? "Alpha" : string.Empty) + "Monstrik" + sprite.spriteName;
	}

	public bool IsAlpha()
	{
		if (parentCandy == null) return true;

		return false;
	}

	private void DetectOffset()
	{
		// -1 means the offset is not yet computed, and it is stored wrapped to 0..5: this color 2
		// with parent 5 gives -3, stored as 3.
		if (colorOffset == -1)
		{
			var thisColor = (int) colorKind;
			var parentColor = (int) parentCandy.colorKind;
			colorOffset = (thisColor - parentColor);
			Debug.Log("This color: " + thisColor + " Color " + (ColorKind)thisColor);
			Debug.Log("Parent color: " + parentColor + " Color " + parentCandy.colorKind);
			colorOffset = CandySpriteSet.NormalizeColorOffset(colorOffset);
		}
	}
}
