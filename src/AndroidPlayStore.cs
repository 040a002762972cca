/*
 * Authorizes the player on Android, either through the leaderboard and achievement service or with
 * the Google advertising id, and sends leaderboard display and score publishing to that service.
 * Auth picks the path from a config flag. The ad-id path can hand over to the social service when
 * a partner login already exists. The userId field is set by whichever path runs, and it is what
 * GetClientId and GetAuthRequest report.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class AndroidPlayStore : UnibillPurchaseService
{
	/// <summary>
	/// Null until AuthorizeWithGoogleAdId or a successful OnSocialReady assigns it.
	/// </summary>
	private string userId;

	public AndroidPlayStore() : base()
	{
	}

	public override void Auth(string userID) {
		Debug.Log ("AndroidPlayStore auth");
        // With the flag set, authorization waits for the OnSocialReady callback. Otherwise the
        // player is marked authorized at once, before the ad-id request runs.
        if (The.config.HasFlag(Flag.AuthorizeByGoogle))
        {
            LeaderboardAchievementService.Init(OnSocialReady);
        }
        else
        {
            OnAuthorized();
            AuthorizeWithGoogleAdId();
            Integration.OnAuthorizationSuccessSaveReady();
        }
    }


    public void AuthorizeWithGoogleAdId()
    {
        userId = FCMBridge.GetGoogleAdId();
        if (userId != null)
        {
            StatisticCollector.SetUserId(userId);
            // Without a partner login, the ad id itself is sent as the credential. With one, the
            // social service is initialised instead and OnSocialReady handles auth.
            if(!global::Auth.HasLogedInWithPartner()){
                StartCoroutine(GoogleAdIdAuthCoroutine(userId));
            }
            else
            {
                LeaderboardAchievementService.Init(OnSocialReady);
            }
        }
        else
        {
            Debug.LogError("Unable to obtain GetGoogleAdId for authorization");
        }
    }

    public override string GetClientId()
    {
        return userId;
    }

    private IEnumerator GoogleAdIdAuthCoroutine(string googleAdId)
    {
        // Yielding on the nested coroutine holds back the save reinit until the auth request has
        // finished.
        yield return StartCoroutine(RequestAuthCoroutine(new AuthRequest(googleAdId, "googleadid")));
        OnlineSaves.Reinit();
    }

    public override bool EnabledLeaderboards()
	{
        return LeaderboardAchievementService.IsAuthenticated();
    }

	public override void ShowLeaderboard(Campaign campaign, int levelIndex)
    {
        LeaderboardAchievementService.ShowLeaderboard(LeaderboardAchievementService.instance.GetLeaderboardId(campaign, levelIndex));
    }

    public override void CallStreamPublish(ShareObject shareObject, bool automatic)
    {
        // Only wins publish a score; every other share type is ignored.
        if (shareObject.type == ShareActionTypes.Win)
        {
            LeaderboardAchievementService.PublishScore(The.levelAbstract.levelParameters.campaign, The.levelAbstract.levelParameters.index, ProgressLogic.GetLeaderboardScore());
        }
    }

    public override bool CanLoginWithGoogle()
    {
        return false;
    }

    public void OnSocialReady(bool success)
    {
        if (success)
        {
            userId = LeaderboardAchievementService.GetUserId();
            // Stores the social user id with a GOOGLE provider tag before the auth request is
            // sent.
            PlayerPrefs.SetString(PrefsKind.auth_info.ToString(), new AuthorizationInfo(userId, "GOOGLE").Serialize());
            StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
        }
        else
        {
            // On failure no auth request is sent; auth is only marked ready.
            global::Auth.SetReady();
        }
    }

    public override AuthRequest GetAuthRequest()
    {
        // Returns null when auth is disabled or the social service is not signed in, so callers
        // get no request in either case.
        if (!global::Auth.IsAuthEnabled())
        {
            return null;
        }

        if (!LeaderboardAchievementService.IsAuthenticated())
        {
            return null;
        }

        return new DeviceAuthRequest(userId, "ANDROID", String.Empty);
    }
}
