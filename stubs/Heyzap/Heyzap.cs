// Stand-in for the Heyzap ad network SDK (namespace Heyzap): once started, an ad of each kind is
// fetched and available; Show "shows" it at once and the display listener hears it shown,
// completed (for a rewarded ad) and hidden, as a real network reports a watched ad; then the
// next ad is fetched.
using UnityEngine;

namespace Heyzap
{
    public class HeyzapAds
    {
        internal static bool started;

        public static void Start(string publisherId, int options)
        {
            started = true;
            HZIncentivizedAd.ad.Fetch(null);
            HZInterstitialAd.ad.Fetch(null);
        }

        public static void ShowMediationTestSuite() { }

        public static void SetGdprConsent(bool isGranted) { }

        public static void ShowDebugLogs() { }
    }

    // Hears an ad's display states: "available", "fetch_failed", "show", "failed",
    // "incentivized_result_complete", "incentivized_result_incomplete", "hide".
    public delegate void AdDisplayListener(string state, string tag);

    // One kind of ad: whether one is loaded, and the listener that hears what happens to it.
    internal class AdUnit
    {
        private readonly bool rewarded;
        private bool available;
        internal AdDisplayListener listener;

        internal AdUnit(bool rewarded)
        {
            this.rewarded = rewarded;
        }

        internal void Fetch(string tag)
        {
            available = HeyzapAds.started;
            listener?.Invoke(available ? "available" : "fetch_failed", tag ?? "");
        }

        internal bool IsAvailable() { return available; }

        internal void Show(string tag)
        {
            tag = tag ?? "";
            if (!available)
            {
                listener?.Invoke("failed", tag);
                return;
            }
            available = false;
            Debug.Log("Heyzap: " + (rewarded ? "incentivized" : "interstitial") + " ad shown");
            listener?.Invoke("show", tag);
            if (rewarded) listener?.Invoke("incentivized_result_complete", tag);
            listener?.Invoke("hide", tag);
            Fetch(tag);
        }
    }

    public class HZIncentivizedAd
    {
        internal static readonly AdUnit ad = new AdUnit(true);

        public static void Fetch() { ad.Fetch(null); }

        public static bool IsAvailable() { return ad.IsAvailable(); }

        public static void Show() { ad.Show(null); }

        public static void SetDisplayListener(AdDisplayListener listener) { ad.listener = listener; }
    }

    public class HZInterstitialAd
    {
        internal static readonly AdUnit ad = new AdUnit(false);

        public static bool IsAvailable() { return ad.IsAvailable(); }

        public static void Show() { ad.Show(null); }
    }
}
