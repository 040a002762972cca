using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SocialTests : System.IDisposable
{
	// A Google login syncs the friends the partner knows: the tests after these start without them.
	public void Dispose()
	{
		Friends.UpdateFriends(new List<FriendInfo>());
	}

	// A new player (authorized by the advertising id) on the world map.
	static void OpenMap()
	{
		ServerTests.StartNewPlayer();
		Host.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 600);
		Host.Run("click Play");
	}

	static bool Shown(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null && go.activeInHierarchy;
	}

	// What the lines logged while the commands ran say.
	static List<string> Logged(params string[] commands)
	{
		List<string> lines = new List<string>();
		Application.LogCallback log = (condition, stackTrace, type) => lines.Add(condition);
		Application.logMessageReceived += log;
		foreach (string command in commands)
		{
			Host.Run(command);
		}
		Application.logMessageReceived -= log;
		return lines;
	}

	// The Google button of the map signs in with Google Play Games, the server authorizes that account and Auth takes its token;
	// the login is kept, and the button gives way to the leaderboards and achievements buttons.
	[Fact]
	public void GoogleLoginReachesAuth()
	{
		// The new player is authorized by the advertising id, so any later auth/device request
		// comes from a change of login.
		OpenMap();
		Assert.Contains("googleadid", GameServer.Received().Last(r => r.url == "auth").body);
		Assert.False(Shown("LeaderboardsButton"));
		// Only requests sent after this count are looked at, so the player's own start-up requests
		// are not mistaken for the click's.
		int requests = GameServer.Received().Count;
		try
		{
			Host.Run("click ConnectWithGoogleButton");

			// Single: the click sends exactly one auth request.
			GameServer.Request auth = GameServer.Received().Skip(requests).Single(r => r.url.StartsWith("auth"));
			Assert.Equal("auth/device", auth.url);
			Assert.Contains("\"uid\":\"" + Social.deviceAccount + "\"", auth.body);
			Assert.Contains(Auth.currentAuth.loginToken, auth.answer);
			Assert.True(Auth.HasLogedInWithPartner());
			Assert.False(Shown("ConnectWithGoogleButton"));
			Assert.True(Shown("LeaderboardsButton") && Shown("AchievementsButton"));
		}
		finally
		{
			// The kept Google login would make later starts sign in with Google, so it is removed
			// even when an assertion fails.
			PlayerPrefs.DeleteKey(PrefsKind.auth_info.ToString());
		}
	}

	// A player who has logged in with Google is signed in and authorized by Google on the next start; a won level's best score
	// goes to the level's leaderboard and its achievement is unlocked; back on the map the buttons open them.
	[Fact]
	public void WonLevelsScoreIsPublishedToItsLeaderboard()
	{
		// Prefs, reported scores and progress are cleared so the score and achievement checked
		// below come only from this level.
		PlayerPrefs.DeleteAll();
		// A saved GOOGLE login makes the start sign in with Google instead of the advertising id.
		PlayerPrefs.SetString(PrefsKind.auth_info.ToString(), new AuthorizationInfo(Social.deviceAccount, "GOOGLE").Serialize());
		Social.scores.Clear();
		Social.achievements.Clear();
		The.progress = null;
		try
		{
			Host.Start("--level", "2");
			Assert.Equal("auth/device", GameServer.Received().Last(r => r.url.StartsWith("auth")).url);
			Host.RunUntil(() => Object.FindObjectOfType<MissionPopup>() != null, 300);
			Host.Run("click playButton");
			// Seeding right before the move makes the same drag play out the same way each run.
			Random.InitState(1);
			Host.Run("drag 5 0 6 0");
			Host.RunUntil(() => Object.FindObjectOfType<WinLevelPopup>() != null, 1800);
			Host.Run("wait 1");

			long score = ProgressLogic.GetLevelProgress(Campaign.FirstCampaign, 2).score;
			Assert.True(score > 0);
			Assert.Equal(score, Social.scores["LEAD_2"]);
			Assert.Equal(100.0, Social.achievements["ACH_FIRSTCAMPAIGN2"]);
			Host.Run("click nextButton");
			Assert.Contains("Achievements shown: [ACH_FIRSTCAMPAIGN2, 100]", Logged("click LeaderboardsButton"));
			Assert.Contains("Leaderboards shown: [LEAD_2, " + score + "]", Logged("click AchievementsButton"));
		}
		finally
		{
			PlayerPrefs.DeleteKey(PrefsKind.auth_info.ToString());
		}
	}

	// Leaderboards are numbered by the level's total index over the campaigns (the first has 4 levels), achievements named by
	// campaign and index; nothing is reported before the player is signed in.
	[Fact]
	public void LeaderboardAndAchievementIds()
	{
		ServerTests.StartNewPlayer();
		Social.scores.Clear();
		Social.achievements.Clear();
		// Nothing is signed in yet, so both calls report nothing.
		LeaderboardAchievementService.PublishScore(Campaign.SecondCampaign, 1, 700);
		LeaderboardAchievementService.UnlockAchievement("SecondCampaign", 1);
		Assert.Empty(Social.scores);
		Assert.Empty(Social.achievements);

		LeaderboardAchievementService.Init(signedIn => { });
		LeaderboardAchievementService.PublishScore(Campaign.SecondCampaign, 1, 700);
		LeaderboardAchievementService.UnlockAchievement("SecondCampaign", 1);

		// The first campaign has 4 levels, so level 1 of the second is the 5th overall: 4 + 1 = 5.
		Assert.Equal(700, Social.scores["LEAD_5"]);
		Assert.Equal(100.0, Social.achievements["ACH_SECONDCAMPAIGN1"]);
	}

	// Without an account to sign in with, the Google login fails: the player stays authorized by the advertising id, not logged in
	// with a partner, and the button stays.
	[Fact]
	public void FailedGoogleLoginKeepsThePlayerAsHeWas()
	{
		OpenMap();
		int requests = GameServer.Received().Count;
		string token = Auth.currentAuth.loginToken;
		string account = Social.deviceAccount;
		// With no account the Google sign-in fails. The account is restored in finally so later
		// tests still have one.
		Social.deviceAccount = null;
		try
		{
			Host.Run("click ConnectWithGoogleButton");
		}
		finally
		{
			Social.deviceAccount = account;
		}

		Assert.DoesNotContain(GameServer.Received().Skip(requests), r => r.url.StartsWith("auth"));
		Assert.Equal(token, Auth.currentAuth.loginToken);
		Assert.False(Auth.HasLogedInWithPartner());
		Assert.True(Shown("ConnectWithGoogleButton"));
	}
}
