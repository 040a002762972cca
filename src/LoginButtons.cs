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
			bool canLogin = button.partner == PartnerKind.GooglePlus ? Auth.CanLoginWithGoogle() : Auth.CanLogin();
			NGUITools.SetActiveSelf(button.gameObject, canLogin);
		}
	}

	private void Login(PartnerKind partner)
	{
		Debug.Log("Login with " + partner);
		if (partner == PartnerKind.GooglePlus && LeaderboardAchievementService.instance != null)
		{
			// the result goes through LeaderboardAchievementService.ProcessAuthentication to the authorization
			LeaderboardAchievementService.instance.Authenticate();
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
