using UnityEngine;

// Who the player is to the game server: the login token got at authorization and what came with it.
public static class Auth
{
	public static AuthData currentAuth;
	public static LoginData loginData = new LoginData(null);

	// The authorization has ended, whether or not the server took it
	public static bool ready;

	public static bool IsAuthorized()
	{
		return currentAuth != null;
	}

	public static bool IsAuthEnabled()
	{
		return !The.config.HasFlag(Flag.AuthDisabled);
	}

	public static string GetClientUid()
	{
		return The.paymentService != null ? The.paymentService.GetClientId() : null;
	}

	// A partner login (Facebook, Google...) keeps its AuthorizationInfo under auth_info
	public static bool HasLogedInWithPartner()
	{
		return PlayerPrefs.HasKey(PrefsKind.auth_info.ToString());
	}

	public static bool CanLoginWithGoogle()
	{
		return The.paymentService != null && The.paymentService.CanLoginWithGoogle();
	}

	public static bool CanLogin()
	{
		return CanLoginWithGoogle();
	}

	public static void SetReady()
	{
		ready = true;
	}

	// The server took the authorization: from now on requests carry its token. Bonuses not shown yet are kept.
	public static void SetLoginToken(LoginToken token)
	{
		LoginData data = new LoginData(token);
		data.bonuses.AddRange(loginData.bonuses);
		loginData = data;
		currentAuth = new AuthData(token.loginToken);
		SetReady();
	}
}
