/*
 * Tests of friends, gifts, friend scores and invite rewards against the test GameServer.
 * FriendPlays first records a score on level 1 as the friend, on a device whose stored id is
 * FriendUid. StartWithPartner then resets the prefs, stores a partner login, clears the friend
 * list and restarts, so the player's friends come from the sync with that score already on the
 * server. That order has to hold wherever both are used. Dispose removes the partner login and the
 * friends after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FriendsTests : IDisposable
{
	// The friend the game's own test friends (FriendsTest) give as the partner's friend list
	const string FriendUid = "3f2a9c1e7b4d6058a1c2e3f4a5b6c7d8e9f0a1b2";

	// The friend plays on a device of his own (authorized by its id), where he has won level 1 with the score given.
	static void FriendPlays(int score)
	{
		// Clearing all prefs drops any login left by an earlier test before the device id is set.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("deviceUniqueIdentifier", FriendUid);
		ServerTests.StartAgain();
		ProgressLogic.SetLevelCompleted(Campaign.FirstCampaign, 1, score);
		// Two frames pass so the completion is processed before the prefs are wiped again for the
		// player.
		PlayerLoop.Run(2);
	}

	// The player starts on a device that has logged in with a partner before (its AuthorizationInfo kept under auth_info).
	static void StartWithPartner()
	{
		PlayerPrefs.DeleteAll();
		// The login is stored under the enum name of PrefsKind.auth_info, as the
		// AuthorizationInfo's serialized form.
		PlayerPrefs.SetString(PrefsKind.auth_info.ToString(), new AuthorizationInfo("partner-player", "GOOGLE").Serialize());
		// The friend list starts empty, so any friend counted afterwards came from the sync.
		Friends.UpdateFriends(new List<FriendInfo>());
		ServerTests.StartAgain();
		PlayerLoop.Run(2);
	}

	// The next tests start with no partner login and no friends, as a new device does.
	public void Dispose()
	{
		PlayerPrefs.DeleteKey(PrefsKind.auth_info.ToString());
		Friends.UpdateFriends(new List<FriendInfo>());
	}

	static void OpenMap()
	{
		// The wait limit is 600; clicking Play in the Menu opens the map, where AskLifeButton
		// lives.
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		Host.Run("click Play");
	}

	static List<string> Labels(string name)
	{
		// Only labels active in the hierarchy are returned, in the order FindObjectsOfType gives
		// them.
		return UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == name && l.gameObject.activeInHierarchy).Select(l => l.text).ToList();
	}

	[Fact]
	public void APartnerLoginSyncsItsFriendsWithTheServer()
	{
		FriendPlays(2000);
		StartWithPartner();

		// The sync request must name the friend, who is then the only friend and can be asked for
		// a gift.
		GameServer.Request sync = GameServer.Received().Last(r => r.url == "integration/syncFriends");
		Assert.Contains(FriendUid, sync.body);
		Assert.Equal(1, Friends.GetFriendsCount());
		Assert.True(Friends.GetFriendsCanRequest(GiftType.GIFT, false).ContainsKey(FriendUid));
	}

	[Fact]
	public void WithoutAPartnerLoginNoFriendsAreSyncedNorAskedForLives()
	{
		// Requests from earlier tests are counted first, so only syncs from this start would
		// change the number.
		int sent = GameServer.Received().Count(r => r.url == "integration/syncFriends");
		Friends.UpdateFriends(new List<FriendInfo>());
		ServerTests.StartNewPlayer();
		OpenMap();

		Assert.Equal(sent, GameServer.Received().Count(r => r.url == "integration/syncFriends"));
		Assert.Equal(0, Friends.GetFriendsCount());
		// The host's answer to a click on an absent object shows there is no button to ask for
		// lives.
		Assert.Equal("nothing to click named AskLifeButton", Host.Run("click AskLifeButton"));
	}

	[Fact]
	public void AskingForLivesSendsTheGiftRequestToTheChosenFriends()
	{
		FriendPlays(2000);
		StartWithPartner();
		OpenMap();

		Host.Run("click AskLifeButton");
		// The popup lists the single friend by the name the server returns.
		Assert.Equal(new List<string> { "Testuser" }, Labels("nameLabel"));
		Host.Run("click sendGiftsButton");

		GameServer.Request gift = GameServer.Received().Last(r => r.url == "integration/gift");
		// The gift body's uids array holds exactly the friend's uid, with giftType GIFT.
		Assert.Contains("\"uids\":[\"" + FriendUid + "\"]", gift.body);
		Assert.Contains("\"giftType\":\"GIFT\"", gift.body);
		// After sending, no popup is left open.
		Assert.False(IngamePopupGeneral.PopupsShown());
	}

	[Fact]
	public void AFriendIsOfferedAGiftOnlyIfHeTakesMessagesAndTheSameGiftIsNotPending()
	{
		ServerTests.StartNewPlayer();
		FriendInfo friend = new FriendInfo { uid = FriendUid };
		// The friend with allowMessages false is left out of the candidates.
		Friends.UpdateFriends(new List<FriendInfo> { friend, new FriendInfo { uid = "silent", allowMessages = false } });
		Assert.Equal(new[] { FriendUid }, Friends.GetFriendsCanRequest(GiftType.GIFT, false).Keys);

		Friends.RequestGifts(new List<FriendInfo> { friend }, GiftType.GIFT, null, string.Empty);
		PlayerLoop.Run(2);

		// Once the GIFT request is sent, the friend is no longer offered for GIFT with false,
		// still is with true, and remains offered for SEND.
		Assert.Empty(Friends.GetFriendsCanRequest(GiftType.GIFT, false));
		Assert.Single(Friends.GetFriendsCanRequest(GiftType.GIFT, true));
		Assert.Single(Friends.GetFriendsCanRequest(GiftType.SEND, false));
	}

	// Reloaded, the popup draws the friends again, each for any button: all those shown are asked.
	[Fact]
	public void AfterAReloadTheGiftRequestGoesToEveryFriendShown()
	{
		StartWithPartner();
		OpenMap();
		Friends.UpdateFriends(new List<FriendInfo> { new FriendInfo { uid = "x1" }, new FriendInfo { uid = "y2" }, new FriendInfo { uid = "z3" } });
		// A fixed seed makes the reload's draw of friends repeatable.
		UnityEngine.Random.InitState(1);

		Host.Run("click AskLifeButton");
		Host.Run("click reloadButton");
		Host.Run("click sendGiftsButton");

		string uids = GameServer.Received().Last(r => r.url == "integration/gift").body;
		Assert.All(new[] { "x1", "y2", "z3" }, uid => Assert.Contains("\"" + uid + "\"", uids));
	}

	[Fact]
	public void AnUncheckedFriendIsLeftOutAndWithNoFriendToAskTheInvitePopupShows()
	{
		FriendPlays(2000);
		StartWithPartner();
		OpenMap();
		int gifts = GameServer.Received().Count(r => r.url == "integration/gift");

		Host.Run("click AskLifeButton");
		// With the only friend unchecked, sending posts no gift request.
		Host.Run("click checkbox");
		Host.Run("click sendGiftsButton");
		Assert.Equal(gifts, GameServer.Received().Count(r => r.url == "integration/gift"));

		Host.Run("click AskLifeButton");
		// This time sendButton posts one gift. After the popup is closed, asking again finds no
		// friend to ask, so only the invite popup is open.
		Host.Run("click sendButton");
		Host.Run("click CloseAskMassGift");
		Host.Run("click AskLifeButton");
		Assert.Equal(gifts + 1, GameServer.Received().Count(r => r.url == "integration/gift"));
		Assert.Equal(new[] { "GiftNotSentInvitePopup(Clone)" }, UnityEngine.Object.FindObjectsOfType<IngamePopupGeneral>().Select(p => p.name));
	}

	[Fact]
	public void FriendsScoresShowOnALevelByPlace()
	{
		FriendPlays(2000);
		StartWithPartner();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		PlayerLoop.Run(2);
		// The player's own name is read once the menu has run two frames, for the second row of
		// the scores.
		string myName = Friends.GetMyInfo().name;

		Host.Run("level 1");

		Assert.Contains("\"campaign\":\"FirstCampaign\",\"level\":1", GameServer.Received().Last(r => r.url == "integration/friendsScores").body);
		// Rows follow the score: the friend with 2000 is place 1, and the player with 0 is place
		// 2.
		Assert.Equal(new List<string> { "Testuser", myName }, Labels("FriendName"));
		Assert.Equal(new List<string> { "2000", "0" }, Labels("FriendScore"));
		Assert.Equal(new List<string> { "1", "2" }, Labels("FriendPlace"));
	}

	[Fact]
	public void AnInviteEventGivesItsRewardOnce()
	{
		StartWithPartner();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		// Each pass opens the invite popup, waits a frame and invites once, for 10 invited friends
		// in all.
		for (int invited = 0; invited < 10; invited++)
		{
			InviteFriendsPopup.ShowPopup(null, false);
			Host.Run("wait 1");
			Host.Run("click InviteFriends");
		}
		Assert.Equal(10, The.progress.GetInvitedFriendsCount());

		int rubies = Wealth.Get(WealthType.RUBIES);
		InviteFriendsPopup.ShowPopup(null, false);
		Host.Run("wait 1");
		// Claiming twice adds the 10 rubies only once, and the label then reads Claimed.
		Host.Run("click ClaimEvent10");
		Host.Run("click ClaimEvent10");

		Assert.Equal(rubies + 10, Wealth.Get(WealthType.RUBIES));
		Assert.Equal(new List<string> { "Claimed" }, Labels("Event10ClaimLabel"));

		// a reward the game can't give (an item) leaves its event to be claimed
		Saves.ReceiveReward(new FriendEventConfig { friendCount = 10, eventRewardType = RewardType.ITEM, artifactKind = GameSpace.ArtifactKind.Crown }, GameSpace.BonusKind.Event20);
		Assert.False(Saves.GetRewardStatus(GameSpace.BonusKind.Event20).IsReceived());
	}
}
