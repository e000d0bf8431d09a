// Stand-in for the Heyzap ads SDK (plain, no ads are fetched or shown): it logs what a phone would
// show. An interstitial is available once the SDK started and stays on screen for two seconds of
// game time; a video is available once fetched, until shown, and completes after three seconds.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int flags)
        {
            started = true;
            Debug.Log("Ads: started");
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener _listener;

        public static void SetDisplayListener(AdDisplayListener listener) { _listener = listener; }
        public static bool IsAvailable() => HeyzapAds.started;

        public static void Show()
        {
            Debug.Log("Ads: interstitial shown");
            _listener?.Invoke("show", "");
            Engine.Schedule(2, () =>
            {
                Debug.Log("Ads: interstitial closed");
                _listener?.Invoke("hide", "");
            });
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener _listener;
        static bool _fetched;

        public static void SetDisplayListener(AdDisplayListener listener) { _listener = listener; }
        public static bool IsAvailable() => _fetched;

        public static void Fetch()
        {
            _fetched = HeyzapAds.started;
            Debug.Log("Ads: video " + (_fetched ? "fetched" : "not fetched"));
        }

        public static void Show()
        {
            _fetched = false;
            Debug.Log("Ads: video shown");
            Engine.Schedule(3, () =>
            {
                Debug.Log("Ads: video completed");
                _listener?.Invoke("incentivized_result_complete", "");
            });
        }
    }

    public class HZBannerShowOptions { }

    public static class HZBannerAd
    {
        static bool _shown;

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            _shown = true;
            Debug.Log("Ads: banner shown");
        }

        public static void Destroy()
        {
            if (_shown) Debug.Log("Ads: banner removed");
            _shown = false;
        }
    }
}
