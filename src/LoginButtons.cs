using System.Collections.Generic;
using DaldeRio.Core;
using UnityEngine;

// The partner login buttons under this object: each starts its partner's login and is shown while that login can be made
public class LoginButtons : MonoBehaviour
{
	private static List<LoginButtons> instances = new List<LoginButtons>();

	private PartnerLoginButton[] buttons;

	void Awake()
	{
		instances.Add(this);
		buttons = GetComponentsInChildren<PartnerLoginButton>(true);
		foreach (PartnerLoginButton button in buttons)
		{
			button.ManualAwake();
			PartnerKind partner = button.partner;
			EventDelegate.Set(button.button.onClick, () => Login(partner));
		}
	}

	void OnDestroy()
	{
		instances.Remove(this);
	}

	void Start()
	{
		Sync();
	}

	public void Sync()
	{
		foreach (PartnerLoginButton button in buttons)
		{
			// Google is the sign-in of Google Play Games (LeaderboardAchievementService), offered until the player is signed in
			bool canLogin = button.partner == PartnerKind.GooglePlus ? !LeaderboardAchievementService.IsAuthenticated() : Auth.CanLogin();
			NGUITools.SetActiveSelf(button.gameObject, canLogin);
		}
	}

	private void Login(PartnerKind partner)
	{
		Debug.Log("Login with " + partner);
		AndroidPlayStore store = The.paymentService as AndroidPlayStore;
		if (partner == PartnerKind.GooglePlus && store != null)
		{
			// the result goes through LeaderboardAchievementService.ProcessAuthentication to the store's authorization
			LeaderboardAchievementService.Init(store.OnSocialReady);
		}
		else
		{
			Debug.LogWarning("Login with " + partner + " is not available");
		}
	}

	public static void SyncAllLoginButtons()
	{
		foreach (LoginButtons loginButtons in instances)
		{
			loginButtons.Sync();
		}
		LeaderboardsButton.SyncInstance();
		AchievementsButton.SyncInstance();
	}
}
