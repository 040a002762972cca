using System.Collections;
using DaldeRio.Core;
using UnityEngine;

// The store and partner the game runs with (The.paymentService): it authorizes the player with the game server
// at start, and buys through the store (Unibill). One lives in the first scene and is kept across scenes.
public class UnibillPurchaseService : MonoBehaviour
{
	public PartnerKind partner = PartnerKind.PlaystoreAndroid;

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	private void Start()
	{
		Init(GlobalSetup.deviceID);
	}

	public virtual void Init(string userid)
	{
		Auth(userid);
	}

	// The store knows the player: the saved bonuses are given, then the game server is asked for a login token and the online save
	public virtual void Auth(string userID)
	{
		Integration.OnAuthorizationSuccessSaveReady();
		OnAuthorized();
		StartCoroutine(AuthCoroutine());
	}

	private IEnumerator AuthCoroutine()
	{
		yield return StartCoroutine(RequestAuthCoroutine(GetAuthRequest()));
		OnlineSaves.Reinit();
	}

	protected void OnAuthorized()
	{
		Debug.Log(GetType().Name + " authorized " + GetClientId());
		GuiBase.UpdateAllResourceListeners();
	}

	// Sends the authorization and waits for the server's answer; what was kept for the server is sent once it is taken
	protected IEnumerator RequestAuthCoroutine(AuthRequest request)
	{
		if (request == null)
		{
			global::Auth.SetReady();
			yield break;
		}
		yield return Server.SendPostRequest(request, OnAuthResponse, OnAuthFailed);
	}

	private void OnAuthResponse(WWWRequest www)
	{
		LoginToken token = WWWRequestEncoder.DecodeResponse<LoginToken>(www, LoginToken.Deserialize);
		if (token == null || string.IsNullOrEmpty(token.loginToken))
		{
			OnAuthFailed(www);
			return;
		}
		global::Auth.SetLoginToken(token);
		Wealth.ReportTransactions();
		StatisticCollector.Flush();
		Friends.LoadFriends();
	}

	private void OnAuthFailed(WWWRequest www)
	{
		Debug.LogError("Authorization failed: " + www.error);
		global::Auth.SetReady();
	}

	// No authorization with the game server unless the store says how
	public virtual AuthRequest GetAuthRequest()
	{
		return null;
	}

	public virtual string GetClientId()
	{
		return GlobalSetup.deviceID;
	}

	public string GetPartnerName()
	{
		return partner.ToString();
	}

	public virtual bool EnabledLeaderboards()
	{
		return false;
	}

	public virtual void ShowLeaderboard(Campaign campaign, int levelIndex)
	{
		Debug.Log("No leaderboards with " + partner);
	}

	// Publishes what the player did on the partner's feed
	public virtual void CallStreamPublish(ShareObject shareObject, bool automatic)
	{
		Debug.Log("Nothing to publish " + shareObject.type + " on with " + partner);
	}

	public virtual bool CanLoginWithGoogle()
	{
		return false;
	}

	// Buys through the store; what is paid is given to the player
	public void Purchase(PurchaseKind purchaseKind)
	{
		Unibiller.initiatePurchase(purchaseKind.ToString(), (string productId, bool paid) =>
		{
			if (paid)
			{
				Payments.OnPurchased(purchaseKind);
			}
			else
			{
				Debug.Log("Purchase " + productId + " was not paid");
			}
		});
	}

	public string GetItemPriceLocalized(PurchaseKind purchaseKind)
	{
		return Unibiller.GetLocalizedPrice(purchaseKind.ToString());
	}
}
