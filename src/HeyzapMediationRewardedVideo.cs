/*
 * Plays a Heyzap incentivized video as a rewarded ad on iOS and Android. Initialization starts the
 * Heyzap SDK once, guarded by the shared UnityAdManager.isHeyzapStarted flag, and then fetches an
 * ad. Show registers a listener that reports the outcome through onFinished and fetches the next
 * ad.
 */
using System;
using Heyzap;
using UnityEngine;


internal class HeyzapMediationRewardedVideo : AbstractAdsProvider
{
	public HeyzapMediationRewardedVideo()
	{
	}

	#region implemented abstract members of AbstractAdsProvider

	public override void InitInternal(VideoAdEvent anEventConfig, string place)
	{
		base.InitInternal(anEventConfig, place);

		// Without a configured Heyzap id, or on other platforms, nothing is started or fetched.
		if (!String.IsNullOrEmpty(The.config.adConfig.heyzapId))
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.Android)
			{
				// The flag lives on UnityAdManager rather than on this instance, so a second
				// provider instance skips Start.
				if (!UnityAdManager.isHeyzapStarted)
				{
					HeyzapAds.Start(The.config.adConfig.heyzapId,
						HeyzapAds.FLAG_NO_OPTIONS);
					UnityAdManager.isHeyzapStarted = true;
				}

				HZIncentivizedAd.Fetch();
			}
		}
	}

	public override bool IsReady(VideoAdsPlace place)
	{
		bool isReady = HZIncentivizedAd.IsAvailable();
		Debug.Log("Is Heyzap Incentivized ad ready = " + isReady);
		return isReady;
	}

	public override bool IsShowing()
	{
		return false;
	}

	public override void TryPreloadAd(VideoAdsPlace place)
	{
		HZIncentivizedAd.Fetch();
	}

	public override void Show(UnityAdManager manager, VideoAdsPlace place, OnAdFinished onFinished)
	{
		// Only the complete and incomplete states call onFinished, and other states are ignored,
		// so onFinished is never called unless one of those two arrives.
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag)
		{
			if (adState == "incentivized_result_complete")
			{
				// The user has watched the entire video and should be given a reward.
				onFinished.Invoke(true);
				HZIncentivizedAd.Fetch();
			}

			if (adState == "incentivized_result_incomplete")
			{
				// The user did not watch the entire video and should not be given a reward.
				onFinished.Invoke(false);
				HZIncentivizedAd.Fetch();
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener);
		HZIncentivizedAd.Show();
	}

	#endregion
}
