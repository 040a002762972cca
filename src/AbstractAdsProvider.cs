/// <summary>
/// Base for ad sources: subclasses must report readiness and showing state and show an ad, while
/// hiding, pause handling and preloading default to doing nothing.
/// </summary>
public abstract class AbstractAdsProvider
{
	private VideoAdEvent eventConfig = null;

	protected AbstractAdsProvider()
	{
	}

	public virtual void InitInternal(VideoAdEvent anEventConfig, string place)
	{
		eventConfig = anEventConfig;
	}

	public abstract bool IsReady(VideoAdsPlace place);

	public abstract bool IsShowing();

	public abstract void Show(UnityAdManager manager, VideoAdsPlace place, OnAdFinished onFinished);

	public virtual void Hide()
	{
	}

	public virtual void OnApplicationPause(bool pause)
	{
	}

	public virtual void TryPreloadAd(VideoAdsPlace place)
	{
	}
}
