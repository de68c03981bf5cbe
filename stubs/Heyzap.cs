// Stand-in for the Heyzap ad SDK: nothing is shown or paid. Fetch makes an ad available; Show uses
// it, and the listener hears "show", for a rewarded ad "incentivized_result_complete", then "hide";
// with no ad fetched it hears "failed". A rewarded ad closed early (a test's own call) is incomplete.
// As the SDK does, interstitials are fetched by the stand-in itself, once started and again after
// each one is shown; video and rewarded ads only when the game asks. Each state is printed as one line.
using System;
using StandIn;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int options)
        {
            Engine.Print("[ad] Heyzap started");
            AdUnit.interstitial.Fetch();
        }
        public static void ShowDebugLogs() { }
    }

    /// <summary>One kind of ad: its listener and whether an ad has been fetched.</summary>
    internal class AdUnit
    {
        internal static readonly AdUnit incentivized = new AdUnit("HZIncentivizedAd", true);
        internal static readonly AdUnit interstitial = new AdUnit("HZInterstitialAd", false);
        internal static readonly AdUnit video = new AdUnit("HZVideoAd", false);

        readonly string kind;
        readonly bool rewarded;
        internal Action<string, string> listener;
        internal bool available;
        /// <summary>Whether a rewarded ad is watched to the end (a player may close it early).</summary>
        internal bool completes = true;

        AdUnit(string kind, bool rewarded)
        {
            this.kind = kind;
            this.rewarded = rewarded;
        }

        internal static void ResetAll()
        {
            foreach (AdUnit u in new[] { incentivized, interstitial, video })
            {
                u.listener = null;
                u.available = false;
                u.completes = true;
            }
        }

        internal void Fetch()
        {
            available = true;
            Deliver("available");
        }

        internal void Show()
        {
            if (!available)
            {
                Deliver("failed");
                return;
            }
            available = false;
            Deliver("show");
            if (rewarded)
                Deliver(completes ? "incentivized_result_complete" : "incentivized_result_incomplete");
            Deliver("hide");
            if (this == interstitial)
                Fetch();
        }

        /// <summary>Tells the listener an ad state, as the SDK does.</summary>
        internal void Deliver(string state)
        {
            Engine.Print("[ad] " + kind + " " + state);
            if (listener != null)
                listener(state, "");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static void SetDisplayListener(AdDisplayListener listener) { AdUnit.incentivized.listener = (s, t) => listener(s, t); }
        public static void Fetch() { AdUnit.incentivized.Fetch(); }
        public static bool IsAvailable() { return AdUnit.incentivized.available; }
        public static void Show() { AdUnit.incentivized.Show(); }
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static void SetDisplayListener(AdDisplayListener listener) { AdUnit.interstitial.listener = (s, t) => listener(s, t); }
        public static void Fetch() { AdUnit.interstitial.Fetch(); }
        public static bool IsAvailable() { return AdUnit.interstitial.available; }
        public static void Show() { AdUnit.interstitial.Show(); }
    }

    public static class HZVideoAd
    {
        public delegate void AdDisplayListener(string state, string tag);

        public static void SetDisplayListener(AdDisplayListener listener) { AdUnit.video.listener = (s, t) => listener(s, t); }
        public static void Fetch() { AdUnit.video.Fetch(); }
        public static bool IsAvailable() { return AdUnit.video.available; }
        public static void Show() { AdUnit.video.Show(); }
    }
}
