using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class BonusTests
{
	// A scheduled task as the server's push message brings it: a video to watch for 5 rubies.
	internal const string VideoTask = "push {\"extra\":\"{\\\"taskid\\\":7,\\\"videoAdReward\\\":5}\"}";

	internal static int Rubies()
	{
		return Wealth.Get(WealthType.RUBIES);
	}

	static int Boosters(SpellKind spellKind)
	{
		return GlobalLogic.GetBoosterCount(spellKind);
	}

	// A start up to the bonuses given on start, before the server has answered the authorization.
	static void Start(bool newPlayer)
	{
		if (newPlayer)
		{
			PlayerPrefs.DeleteAll();
		}
		// These are cleared on every start, so what the previous start held in memory is not
		// carried over. A returning player keeps only its saved prefs.
		The.progress = null;
		Auth.currentAuth = null;
		Host.Start();
	}

	// The bonuses given on start, as the game asks for them on the day given.
	static void StartOn(DateTime day)
	{
		// This asks for the bonuses directly for the given day, without a new start.
		BonusSetupAbstract.instance.ProcessBonuses(day);
	}

	internal static void StartNewPlayerOnMenu()
	{
		ServerTests.StartNewPlayer();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
	}

	internal static string TaskStatus()
	{
		// Last takes the latest report and throws if none was sent.
		GameServer.Request status = GameServer.Received().Last(r => r.url == "task/updateStatus");
		return (string)System.Text.Json.Nodes.JsonNode.Parse(status.body)["data"];
	}

	[Fact]
	public void OnStartTheDaysBonusIsGivenOnceAndTheNextDayTheNext()
	{
		Start(true);
		Host.Run("wait");
		Assert.Equal(new[] { "+1 Shuffle", "+10 rubies" }, Object.FindObjectsOfType<SmallItemPopup>().Select(p => p.textLabel.text).OrderBy(t => t));
		Assert.Equal(10, Rubies());
		Assert.Equal(1, Boosters(SpellKind.Shuffle));

		// A second start on the same day gives no bonus again.
		Start(false);
		StartOn(DateTime.Now);
		Assert.Empty(Object.FindObjectsOfType<SmallItemPopup>());
		Assert.Equal(10, Rubies());
		Assert.Equal(1, Boosters(SpellKind.Shuffle));

		StartOn(DateTime.Now.AddDays(1));
		Assert.Equal(1, Boosters(SpellKind.Joker));
		Assert.Equal(10, Rubies());
	}

	[Fact]
	public void TheChainGoesRoundAfterItsLastDayAndAMissedDayStartsItAgain()
	{
		Start(true);
		for (int day = 1; day <= 7; day++)
		{
			StartOn(DateTime.Now.AddDays(day));
		}
		// the seven days give Shuffle, Joker, Mega, 20 rubies, Killer, Shuffle, 50 rubies (and 10 on registration); the eighth the first again
		Assert.Equal(3, Boosters(SpellKind.Shuffle));
		Assert.Equal(1, Boosters(SpellKind.Joker));
		Assert.Equal(1, Boosters(SpellKind.Mega));
		Assert.Equal(1, Boosters(SpellKind.Killer));
		Assert.Equal(80, Rubies());

		// Day 8 is skipped, so the chain starts again with Shuffle and Joker stays at 1.
		StartOn(DateTime.Now.AddDays(9));
		Assert.Equal(4, Boosters(SpellKind.Shuffle));
		Assert.Equal(1, Boosters(SpellKind.Joker));
	}

	[Fact]
	public void AVipIsGivenTheVipBonusOnceADay()
	{
		Start(true);
		Unibiller.SetPaid("premium_account");
		Payments.Purchase(PurchaseKind.premium_account);

		StartOn(DateTime.Now);
		StartOn(DateTime.Now);
		// 110 is the 10 given on start plus one VIP bonus of 100. The second call on the same day
		// adds nothing.
		Assert.Equal(110, Rubies());

		StartOn(DateTime.Now.AddDays(1));
		// The next day adds another 100.
		Assert.Equal(210, Rubies());
	}

	[Fact]
	public void AScheduledTaskPushedAtItsTimeShowsItsOfferAndADeclineIsReported()
	{
		StartNewPlayerOnMenu();

		Host.Run(VideoTask);
		ConfirmPopup offer = Object.FindObjectOfType<ConfirmPopup>();
		Assert.Equal("Watch a video and get 5 rubies", offer.textLabel.text);
		Assert.Equal("Watch a video", offer.confirmLabel.text);

		Host.Run("click closeButton");
		// A declined offer is reported as false, and the rubies stay at the 10 from the start.
		Assert.Equal("{\"success\":false}", TaskStatus());
		Assert.Equal(10, Rubies());
	}
}
