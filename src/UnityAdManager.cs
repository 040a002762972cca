/*
 * Shows rewarded video ads by place. SetConfig stores a place's VideoAdEvent and initialises its
 * provider. ShowAdWhenReady looks up the provider for a place inside its time window, and a
 * coroutine on the scene instance waits up to ten seconds for the ad to be ready before showing
 * it. Reward grants and reports the place's reward. Providers are made once per ad type and cached
 * in a static dictionary that outlives instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityAdManager : MonoBehaviour
{
	private const float WaitForAdSeconds = 10f;

	public static UnityAdManager instance;

	public static bool isHeyzapStarted;

	// place -> the video ad offered there
	private static Dictionary<string, VideoAdEvent> configs = new Dictionary<string, VideoAdEvent>();

	private static Dictionary<AdType, AbstractAdsProvider> providers = new Dictionary<AdType, AbstractAdsProvider>();

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// The static reference is cleared only while it still points here, so a newer instance set
		// in its Awake stays.
		if (instance == this)
		{
			instance = null;
		}
	}

	public static void SetConfig(string place, VideoAdEvent config)
	{
		configs[place] = config;
		AbstractAdsProvider provider = GetProvider(config.adType);
		if (provider != null)
		{
			provider.InitInternal(config, place);
		}
	}

	// The network that shows the ads of a type; Unity Ads come through the Heyzap mediation
	private static AbstractAdsProvider GetProvider(AdType adType)
	{
		AbstractAdsProvider provider;
		if (providers.TryGetValue(adType, out provider))
		{
			return provider;
		}
		switch (adType)
		{
			case AdType.UnityAds:
			case AdType.HeyzapMediationRewardedVideo:
				provider = new HeyzapMediationRewardedVideo();
				break;
			case AdType.ZenmerexHouseAds:
				provider = new ZenmerexHouseAdsProvider();
				break;
			default:
				Debug.LogError("No video ads provider for " + adType);
				break;
		}
		// Unknown types cache null as well, so their error is logged once per type.
		providers[adType] = provider;
		return provider;
	}

	// The provider of the ad offered at the place now, null if none is
	private static AbstractAdsProvider GetProvider(VideoAdsPlace place)
	{
		VideoAdEvent config;
		if (!configs.TryGetValue(place.ToString(), out config))
		{
			return null;
		}
		long now = Utils.UnixTimeMillis();
		// The ad is offered only between startFrom and startTo in Unix milliseconds, both ends
		// included.
		if (now < config.startFrom || now > config.startTo)
		{
			return null;
		}
		return GetProvider(config.adType);
	}

	public static void ShowAdWhenReady(VideoAdsPlace place, OnAdFinished onFinished)
	{
		AbstractAdsProvider provider = GetProvider(place);
		// Without a scene instance no coroutine can run, so the caller gets onFinished(false) at
		// once.
		if (provider == null || instance == null)
		{
			Debug.Log("No video ad offered at " + place);
			onFinished(false);
			return;
		}
		instance.StartCoroutine(instance.ShowWhenReady(provider, place, onFinished));
	}

	private IEnumerator ShowWhenReady(AbstractAdsProvider provider, VideoAdsPlace place, OnAdFinished onFinished)
	{
		// Real time is used, so the wait still ends while the game is paused by its time scale.
		float giveUpTime = Time.realtimeSinceStartup + WaitForAdSeconds;
		if (!provider.IsReady(place))
		{
			provider.TryPreloadAd(place);
		}
		while (!provider.IsReady(place))
		{
			if (Time.realtimeSinceStartup > giveUpTime)
			{
				Debug.Log("No video ad became ready at " + place);
				onFinished(false);
				yield break;
			}
			yield return null;
		}
		provider.Show(this, place, onFinished);
	}

	// Gives the reward of the place's video ad; returns its text
	public static string Reward(VideoAdsPlace place)
	{
		// The place must have been given a config by SetConfig first, or the indexer throws.
		VideoAdEvent config = configs[place.ToString()];
		Reward reward = new Reward(config.rewardType, config.rewardAmount);
		reward.Process();
		VideoAdRewardStat.Report(place, config.rewardType, config.rewardAmount, reward.ToString());
		return reward.ToString();
	}
}
