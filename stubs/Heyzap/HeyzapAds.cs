// Stands in for the Heyzap ad network's SDK entry HeyzapAds (starting the SDK with the publisher id).
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static string publisherId;

        public static void Start(string publisherId, int options)
        {
            HeyzapAds.publisherId = publisherId;
            Debug.Log("Heyzap started for publisher " + publisherId);
        }
    }
}
