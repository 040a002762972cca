// The services that talk to the game's server and the store: the payment service, authorization, saves, statistics, the shop.
using GameSpace;
using UnityEngine;

public static partial class SceneBuilder
{
	static void AccountServices(GameObject services)
	{
		// the game's server, on this machine at the address the game's Server reads
		GameServer.Start();

		// the store of the game's config: without AuthorizeByGoogle it authorizes by the advertising id
		services.AddComponent<AndroidPlayStore>();

		GlobalSetup setup = services.GetComponent<GlobalSetup>();
		setup.enabledAnalytics.Add(AnalyticsKind.PopupOpenClose);
		setup.enabledAnalytics.Add(AnalyticsKind.ButtonClick);

		// what the player has, shown in every scene
		ResourceLabel(services, "Lives", ResourceType.Life);
		ResourceLabel(services, "Rubies", ResourceType.Ruby);

		services.AddComponent<PopupManager>().shopPopup = ShopPopup();
	}

	static void ResourceLabel(GameObject parent, string name, ResourceType type)
	{
		GameObject go = Child(parent, name, typeof(UILabel), typeof(ResourceLabel));
		ResourceLabel label = go.GetComponent<ResourceLabel>();
		label.resourceType = type;
		label.label = go.GetComponent<UILabel>();
	}

	// The shop: a button for each time of unlimited lives, with its price as the store gives it, and a close button.
	static IngamePopup ShopPopup()
	{
		IngamePopup shop = Prefab("ShopPopup", typeof(IngamePopup)).GetComponent<IngamePopup>();
		shop.closeButton = Button(shop.gameObject, "CloseShop");
		BuyUnlimitedLives(shop.gameObject, "BuyUnlimitedLives1h", UnlimitedLivesType.Hour1);
		BuyUnlimitedLives(shop.gameObject, "BuyUnlimitedLives24h", UnlimitedLivesType.Day1);
		BuyUnlimitedLives(shop.gameObject, "BuyUnlimitedLives72h", UnlimitedLivesType.Day3);
		return shop;
	}

	static void BuyUnlimitedLives(GameObject shop, string name, UnlimitedLivesType type)
	{
		BuyUnlimitedLivesButton buy = Child<BuyUnlimitedLivesButton>(shop, name + "Item");
		buy.unlimitedLivesType = type;
		buy.unlimitedButton = Button(buy.gameObject, name);
		buy.price = Child<UILabel>(buy.gameObject, name + "Price");
	}
}
