// Stands in for the Heyzap ad network's rewarded video HZIncentivizedAd: a fetch makes an ad available, showing it plays it through and calls the display listener as the network does.
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        const string DefaultTag = "default";

        static bool available;
        static AdDisplayListener listener;

        public static void Fetch()
        {
            if (HeyzapAds.publisherId == null)
            {
                Debug.LogWarning("Heyzap: fetch before start");
                return;
            }
            if (!available)
            {
                available = true;
                // The listener hears "available" at once, inside Fetch, unlike Heyzap, which
                // fetches over the network and reports later.
                Notify("available");
            }
        }

        // a fetched ad, while the SDK is started
        public static bool IsAvailable()
        {
            return available && HeyzapAds.publisherId != null;
        }

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Show()
        {
            if (!available)
            {
                Notify("failed");
                return;
            }
            available = false;
            Debug.Log("Heyzap: showing an incentivized video");
            Notify("show");
            Notify("incentivized_result_complete");
            Notify("hide");
        }

        static void Notify(string adState)
        {
            if (listener != null)
            {
                listener(adState, DefaultTag);
            }
        }
    }
}
