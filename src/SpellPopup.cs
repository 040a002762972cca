using System;
using UnityEngine;

// Offers a booster the player has (as extra moves when the moves run out): use casts it; either way onFinishUse runs on close.
public class SpellPopup : IngamePopup
{
	public UILabel spellName;
	public UILabel spellCount;
	public UISprite spellIcon;
	public UIButton useButton;

	private SpellKind spellKind;

	public static void ShowPopup(SpellKind spellKind, Action onFinishUse = null)
	{
		SpellPopup popup = CreatePopup<SpellPopup>(onFinishUse);
		if (popup != null)
		{
			popup.spellKind = spellKind;
		}
	}

	protected override void ManualStart()
	{
		if (spellName != null)
		{
			spellName.text = Localization.Get(spellKind.ToString());
		}
		if (spellCount != null)
		{
			spellCount.text = GlobalLogic.GetBoosterCount(spellKind).ToString();
		}
		if (spellIcon != null)
		{
			spellIcon.spriteName = "Booster" + spellKind;
		}
		if (useButton != null)
		{
			EventDelegate.Set(useButton.onClick, Use);
		}
	}

	private void Use()
	{
		The.gameLogic.CastBooster(spellKind);
		Close();
	}
}
