using System;
using UnityEngine;

// Sells a booster for rubies: buy pays the price (without enough rubies the ruby shop opens instead) and adds the amount
// to the player's boosters; cast on buy casts one at once. onClose runs on close, bought or not.
public class BuySpellPopup : IngamePopup
{
	public UILabel spellName;
	public UILabel priceLabel;
	public UILabel amountLabel;
	public UISprite spellIcon;
	public UIButton buyButton;
	public int price = 30;
	public int amount = 3;

	private SpellKind spellKind;
	private bool castOnBuy;

	public static void ShowPopup(SpellKind spellKind, bool castOnBuy, Action onClose)
	{
		BuySpellPopup popup = CreatePopup<BuySpellPopup>(onClose);
		if (popup != null)
		{
			popup.spellKind = spellKind;
			popup.castOnBuy = castOnBuy;
		}
	}

	protected override void ManualStart()
	{
		if (spellName != null)
		{
			spellName.text = Localization.Get(spellKind.ToString());
		}
		if (priceLabel != null)
		{
			priceLabel.text = price.ToString();
		}
		if (amountLabel != null)
		{
			amountLabel.text = "x" + amount;
		}
		if (spellIcon != null)
		{
			spellIcon.spriteName = "Booster" + spellKind;
		}
		if (buyButton != null)
		{
			EventDelegate.Set(buyButton.onClick, Buy);
		}
	}

	private void Buy()
	{
		if (!Wealth.Consume(WealthType.RUBIES, price, TransactionType.ConvertRubies))
		{
			PopupManager.OpenShop(ShopFocusType.Ruby, null);
			return;
		}
		GlobalLogic.AddBoosterCount(spellKind, amount);
		GuiBase.UpdateAllResourceListeners();
		BoosterPanel.UpdateBoosterButtons();
		Close();
		if (castOnBuy)
		{
			The.gameLogic.CastBooster(spellKind);
		}
	}
}
