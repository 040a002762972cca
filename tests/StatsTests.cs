/*
 * Tests that statistic events are held until StatisticCollector.Flush and then posted to the
 * statistics endpoint as one JSON array in event order. They also check that a batch refused with
 * 401 is kept and sent again on the next flush.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StatsTests
{
	[Fact]
	public void ClicksAndPopupsAreKeptUntilAFlushSendsThemAsOneBatch()
	{
		ServerTests.StartNewPlayer();
		// Flushing first clears the events from starting the player, and before marks where this
		// test's requests begin.
		StatisticCollector.Flush();
		PlayerLoop.Run(2);
		int before = GameServer.Received().Count;

		PopupManager.OpenShop(ShopFocusType.Ruby, null);
		PlayerLoop.Run(1);
		Host.Run("click CloseShop");
		// Without a flush, opening, clicking and closing send nothing yet.
		Assert.DoesNotContain(GameServer.Received().Skip(before), r => r.url == "statistics");

		StatisticCollector.Flush();
		PlayerLoop.Run(2);

		GameServer.Request batch = GameServer.Received().Skip(before).Single(r => r.url == "statistics");
		Assert.Equal(Auth.currentAuth.loginToken, batch.loginToken);
		string[] events = System.Text.Json.Nodes.JsonNode.Parse(batch.body).AsArray().Select(e => (string)e["_t"]).ToArray();
		// Events arrive in the order they happened: open, click, close.
		Assert.Equal(new[] { "OpenPopup", "ButtonClick", "ClosePopup" }, events);
	}

	[Fact]
	public void EventsTheServerRefusesAreSentAgainWithTheNextFlush()
	{
		ServerTests.StartNewPlayer();
		AuthData issued = Auth.currentAuth;
		// A token the server did not issue gets the batch refused with 401.
		Auth.currentAuth = new AuthData("not issued");
		PopupManager.OpenShop(ShopFocusType.Ruby, null);
		StatisticCollector.Flush();
		PlayerLoop.Run(2);
		Assert.Equal(401, GameServer.Received().Last(r => r.url == "statistics").status);

		Auth.currentAuth = issued;
		StatisticCollector.Flush();
		PlayerLoop.Run(2);

		GameServer.Request batch = GameServer.Received().Last(r => r.url == "statistics");
		Assert.Equal(200, batch.status);
		// OpenPopup came from the refused batch, so finding it here shows the event was kept.
		Assert.Contains("\"_t\":\"OpenPopup\"", batch.body);
	}
}
