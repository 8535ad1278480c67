// Stand-in for the Heyzap ads SDK (namespace Heyzap): no network; ads are ready once the SDK is
// started (interstitial) or fetched (rewarded), and a shown ad reports its states on later frames
// to the display listener set at that time.
using Stubs;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        // Test switches.
        public static bool adsUnavailable;

        internal static bool started;

        /// <summary>
        /// The publisher id and options are ignored in this stub, and starting only marks the SDK
        /// ready.
        /// </summary>
        public static void Start(string publisherId, int options)
        {
            started = true;
        }

        public static void ShowMediationTestSuite()
        {
            UnityEngine.Debug.Log("Ads: mediation test suite");
        }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;

        public static bool IsAvailable()
        {
            return HeyzapAds.started && !HeyzapAds.adsUnavailable;
        }

        public static void Show()
        {
            if (!IsAvailable())
            {
                LaterFrames.Run(() => Tell("failed"));
                return;
            }
            UnityEngine.Debug.Log("Ads: interstitial shown");
            LaterFrames.Run(() => Tell("show"), () => Tell("hide"));
        }

        public static void SetDisplayListener(AdDisplayListener newListener)
        {
            listener = newListener;
        }

        static void Tell(string state)
        {
            if (listener != null)
            {
                listener(state, "default");
            }
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        static bool fetched;

        public static void Fetch()
        {
            fetched = true;
        }

        public static bool IsAvailable()
        {
            return fetched && !HeyzapAds.adsUnavailable;
        }

        public static void Show()
        {
            if (!IsAvailable())
            {
                LaterFrames.Run(() => Tell("failed"));
                return;
            }
            UnityEngine.Debug.Log("Ads: rewarded video shown");
            // This always reports a completed view, while the SDK can instead report
            // incentivized_result_incomplete when the user skips.
            LaterFrames.Run(() => Tell("show"), () => Tell("incentivized_result_complete"), () => Tell("hide"));
        }

        public static void SetDisplayListener(AdDisplayListener newListener)
        {
            listener = newListener;
        }

        static void Tell(string state)
        {
            if (listener != null)
            {
                listener(state, "default");
            }
        }
    }
}
