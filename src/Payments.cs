using System;
using UnityEngine;

// Purchases with real money, through the store of The.paymentService; a paid one gives the player what it names.
public static class Payments
{
	public static void Purchase(PurchaseKind purchaseKind)
	{
		if (The.paymentService == null)
		{
			Debug.LogError("No store to buy " + purchaseKind + " in");
			return;
		}
		The.paymentService.Purchase(purchaseKind);
	}

	// The price as the store shows it; empty when the store lists none
	public static string GetItemPriceLocalized(PurchaseKind purchaseKind)
	{
		string price = The.paymentService != null ? The.paymentService.GetItemPriceLocalized(purchaseKind) : null;
		return price ?? string.Empty;
	}

	// The store has taken the money: purchase_N_rubies gives N rubies, purchase_Nh_unlimitedlives N hours of unlimited lives, premium_account the premium account
	public static void OnPurchased(PurchaseKind purchaseKind)
	{
		string[] parts = purchaseKind.ToString().Split('_');
		int amount;
		if (parts.Length > 2 && parts[2] == "rubies" && int.TryParse(parts[1], out amount))
		{
			Wealth.AddLocally(WealthType.RUBIES, amount, TransactionType.PurchaseRubies, DateTime.UtcNow);
		}
		else if (parts.Length > 2 && parts[2] == "unlimitedlives" && int.TryParse(parts[1].TrimEnd('h'), out amount))
		{
			Wealth.AddUnlimitedLives(TimeSpan.FromHours(amount));
		}
		else if (purchaseKind == PurchaseKind.premium_account)
		{
			Wealth.GiveEnchant(WealthType.PREMIUM);
		}
		else
		{
			Debug.LogError("Purchase " + purchaseKind + " can't be given");
			return;
		}
		GuiBase.UpdateAllResourceListeners();
	}
}
