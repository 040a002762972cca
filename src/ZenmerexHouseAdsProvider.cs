/*
 * Fallback provider that always reports itself ready and shows the game's own large house ad,
 * reporting success right away.
 */
using UnityEngine;


internal class ZenmerexHouseAdsProvider : AbstractAdsProvider
{
	public ZenmerexHouseAdsProvider()
    {
	}

	#region implemented abstract members of AbstractAdsProvider

	public override void InitInternal(VideoAdEvent eventConfig, string place)
	{
		base.InitInternal(eventConfig, place);
    }

	public override bool IsReady(VideoAdsPlace place)
	{
		return true;
	}

	public override bool IsShowing()
	{
		return false;
	}

	public override void Show(UnityAdManager manager, VideoAdsPlace place, OnAdFinished onFinished)
	{
        GuiBase.ShowBigHouseAds();
		// Reports a completed view as soon as ShowBigHouseAds returns, without waiting on any
		// result from it.
		onFinished.Invoke(true);
	}

	#endregion
}
