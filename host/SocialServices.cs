// The parts of the run for leaderboards, achievements and partner login.
using UnityEngine;

public static partial class SceneBuilder
{
	// The game is built with the Google Play Games library: its sign-in, leaderboards and achievements (LeaderboardAchievementService).
	// AuthorizeByGoogle is not set: a player who hasn't logged in with Google is authorized by the advertising id (AndroidPlayStore).
	static void SocialServices(GameObject services)
	{
		if (!The.config.featureList.Contains("Android: Google Play Games Library"))
		{
			The.config.featureList.Add("Android: Google Play Games Library");
		}
	}

	// What the map holds of them: the partner login buttons (shown until the player is signed in), the leaderboards and achievements
	// buttons (shown once signed in) and the Google Play icon (kept hidden by its own Sync).
	static void SocialButtons(GameObject ui)
	{
		LoginButtons(ui);
		Child(ui, "LeaderboardsButton", typeof(LeaderboardsButton));
		Child(ui, "AchievementsButton", typeof(AchievementsButton));
		Child(ui, "GooglePlayIcon", typeof(GooglePlayIcon));
	}

	// The partner login buttons, of the map and of the login popup.
	static void LoginButtons(GameObject parent)
	{
		GameObject loginButtons = Child(parent, "LoginButtons");
		Button(loginButtons, "ConnectWithGoogleButton").gameObject.AddComponent<PartnerLoginButton>();
		loginButtons.AddComponent<LoginButtons>();
	}
}
