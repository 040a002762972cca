/*
 * Tests rewarded video ads through the host: a pushed video task whose ad is watched, a house ad
 * shown by the game's own popup, and the cases where no ad comes. Each test starts a new player on
 * the menu, so rubies begin at the 10 given on registration. Results are read from the rubies, the
 * reward popup, the ad popups and the last task status sent to the server.
 */
using Heyzap;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AdsTests
{
	static VideoAdEvent HouseAd(long startTo)
	{
		// The offer runs from startFrom 0 to startTo, so long.MaxValue keeps it open and 1 means
		// it is already over.
		return new VideoAdEvent { adType = AdType.ZenmerexHouseAds, place = VideoAdsPlace.DoubleReward.ToString(), rewardType = RewardType.RUBIES, rewardAmount = 3, startFrom = 0, startTo = startTo };
	}

	[Fact]
	public void AWatchedVideoGivesTheRewardOfItsPlace()
	{
		BonusTests.StartNewPlayerOnMenu();
		Host.Run(BonusTests.VideoTask);

		Host.Run("click confirmButton");

		// the task's Unity ad is shown through the Heyzap mediation, started with the game's id
		Assert.Equal(SceneBuilder.HeyzapId, HeyzapAds.publisherId);
		// The 10 from registration plus the task's videoAdReward of 5 gives 15.
		Assert.Equal(15, BonusTests.Rubies());
		Assert.Equal("+5 rubies", Object.FindObjectOfType<SmallItemPopup>().textLabel.text);
		Assert.Equal("{\"success\":true}", BonusTests.TaskStatus());
	}

	[Fact]
	public void AHouseAdIsShownByTheGamesOwnProvider()
	{
		BonusTests.StartNewPlayerOnMenu();
		UnityAdManager.SetConfig(VideoAdsPlace.DoubleReward.ToString(), HouseAd(long.MaxValue));
		bool finished = false;

		UnityAdManager.ShowAdWhenReady(VideoAdsPlace.DoubleReward, success => finished = success);
		// A single frame is enough for the house ad to be shown and for the callback to report
		// success.
		PlayerLoop.Run(1);

		Assert.True(finished);
		Assert.NotNull(Object.FindObjectOfType<ZenmerexPopupMoreGames5>());
	}

	[Fact]
	public void WithNoAdReadyOrNoneOfferedNoAdIsShownNorRewardGiven()
	{
		BonusTests.StartNewPlayerOnMenu();
		// a build without Heyzap's id: the network is never started, so no ad comes
		The.config.adConfig.heyzapId = string.Empty;
		// All three are cleared, so nothing is left that marks Heyzap as started or gives it an
		// id.
		UnityAdManager.isHeyzapStarted = false;
		HeyzapAds.publisherId = null;
		Host.Run(BonusTests.VideoTask);

		Host.Run("click confirmButton");
		PlayerLoop.Run(300);

		Assert.Equal(10, BonusTests.Rubies());
		Assert.Null(Object.FindObjectOfType<SmallItemPopup>());
		Assert.Equal("{\"success\":false}", BonusTests.TaskStatus());

		// an offer whose time is over
		UnityAdManager.SetConfig(VideoAdsPlace.DoubleReward.ToString(), HouseAd(1));
		// The callback starts as null, so Assert.False below passes only if the callback has
		// already run with false.
		bool? finished = null;
		UnityAdManager.ShowAdWhenReady(VideoAdsPlace.DoubleReward, success => finished = success);
		Assert.False(finished);
		Assert.Null(Object.FindObjectOfType<ZenmerexPopupMoreGames5>());
	}
}
