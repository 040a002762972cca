/*
 * Tests wealth changes against the on-screen labels and the wealth reports sent to the server.
 * Starting a level spends one of five lives. An unpaid shop purchase changes nothing, and a paid
 * ruby purchase adds 120.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WealthTests
{
	static string Label(string name)
	{
		// Reads the current text of the UILabel on the named scene object.
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	[Fact]
	public void StartingALevelTakesALifeShownAndReported()
	{
		ServerTests.StartNewPlayer();
		// The Lives label is read only after the Menu scene is active.
		Host.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Menu", 600);
		Assert.Equal("5", Label("Lives"));

		Host.Run("level 1");

		Assert.Equal("4", Label("Lives"));
		GameServer.Request report = GameServer.Received().Last(r => r.url == "wealth");
		Assert.Contains("\"txType\":\"SpendLife\"", report.body);
		Assert.Contains("\"balance\":4", report.body);
	}

	[Fact]
	public void AShopPurchaseTheStoreDoesNotPayAddsNothing()
	{
		ServerTests.StartNewPlayer();
		PopupManager.OpenShop(ShopFocusType.Life, null);
		PlayerLoop.Run(1);

		// Unibiller.SetPaid is not called here, so the store does not pay for this purchase.
		Assert.Null(Host.Run("click BuyUnlimitedLives24h"));

		Assert.False(Wealth.HasUnlimitedLives());
		Assert.Equal("5", Label("Lives"));
		Assert.False(IngamePopupGeneral.PopupsShown());
	}

	[Fact]
	public void APaidPurchaseAddsItsRubies()
	{
		ServerTests.StartNewPlayer();
		int before = Wealth.Get(WealthType.RUBIES);
		// Marking the product as paid makes the purchase below succeed.
		Unibiller.SetPaid("purchase_120_rubies_playstore");

		Payments.Purchase(PurchaseKind.purchase_120_rubies_playstore);
		PlayerLoop.Run(2);

		// With 30 rubies before, both the stored value and the label read 150.
		Assert.Equal(before + 120, Wealth.Get(WealthType.RUBIES));
		Assert.Equal((before + 120).ToString(), Label("Rubies"));
		Assert.Contains("\"txType\":\"PurchaseRubies\"", GameServer.Received().Last(r => r.url == "wealth").body);
	}
}
