/// <summary>
/// Numeric codes for ad sources and formats; zero means no ad, and the named values run from one to
/// ten.
/// </summary>
public enum AdType
{
	None = 0,
	UnityAds = 1,
	AdMobAds = 2,
	ZenmerexHouseAds = 3,
	AdMobMediationInterstitial = 4,
	HeyzapMediationInterstitial = 5,
	HeyzapMediationRewardedVideo = 6,
	HeyzapMediationBanner = 7,
	AdMobMediationBanner = 8,
	TapsellInterstitial = 9,
	TapsellRewardedVideo = 10
}
