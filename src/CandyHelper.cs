/*
 * Extension helpers that sort ItemKind values into groups (creme, colored, multi-cell) and build a
 * display line for an ItemCount from its count, sprite tag and localized name. IsMultiCellCandy
 * takes its answer from GetCandyDimensions, so changing a size there changes both.
 */
using System;
using UnityEngine;

static class CandyHelper
{
	public static bool IsCreme(this ItemKind itemKind)
	{
		return itemKind == ItemKind.Creme1
			|| itemKind == ItemKind.Creme2
			|| itemKind == ItemKind.Creme3
			|| itemKind == ItemKind.Creme4;
	}

	public static bool HasColor(this ItemKind itemKind)
	{
		return itemKind == ItemKind.Normal
			|| itemKind == ItemKind.LineCandy
			|| itemKind == ItemKind.LineHorizontal
			|| itemKind == ItemKind.LineVertical
			|| itemKind == ItemKind.Fantik
			|| itemKind == ItemKind.Harvest
			|| itemKind == ItemKind.Bomb
			|| itemKind == ItemKind.BonusTime
			|| itemKind == ItemKind.BonusTurn
			|| itemKind == ItemKind.BonusBooster;
	}

	/// <summary>
	/// Only Cake takes 2x2 cells, and every other kind falls to 1x1.
	/// </summary>
	public static void GetCandyDimensions(this ItemKind itemKind, out int width, out int height)
	{
		switch (itemKind)
		{
			case ItemKind.Cake:
				width = 2;
				height = 2;
				break;

			default:
				width = 1;
				height = 1;
				break;
		}
	}

	public static bool IsMultiCellCandy(this ItemKind itemKind)
	{
		int w, h;
		itemKind.GetCandyDimensions(out w, out h);
		return w > 1 || h > 1;
	}

	public static string GetItemCountDescription(this ItemCount item)
	{
		// Negative counts are clamped to 0, so both zero and negative counts return null. For
		// example, Count -3 gives null.
		int count = Mathf.Max(0, item.Count);
		if (count == 0)
			return null;

		switch (item.ItemKind)
		{
			// None takes a plain localized name whose wording does not depend on the count.
			case ItemKind.None:
				return String.Format("{0} [{1}] {2}", count, GameLogic.GetSprite(item.ItemKind, item.Color), Localization.Get("ItemKind" + item.ItemKind));

			// These kinds add the color to the localization key, for example "ItemKindNormal" plus
			// the color, so each color can have its own counted noun.
			case ItemKind.Normal:
			case ItemKind.LineCandy:
			case ItemKind.Fantik:
			case ItemKind.Harvest:
				return String.Format("{0} [{1}] {2}", count, GameLogic.GetSprite(item.ItemKind, item.Color),
					LanguageUtils.GetUnits(count, "ItemKind" + item.ItemKind + item.Color));

			default:
				return String.Format("{0} [{1}] {2}", count, GameLogic.GetSprite(item.ItemKind, item.Color), 
					LanguageUtils.GetUnits(count, "ItemKind" + item.ItemKind));
		}
	}
}
