// Plain stand-in for the admob ad plugin, which is not available here: one instance for the whole
// run that makes interstitials ready and shows them, with no network. It holds only the members that
// this project's scripts and example call.
using System;

namespace admob
{
    public class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
    }

    public class Admob
    {
        static Admob instance;
        string bannerId;
        string interstitialId;
        bool nonPersonalized;
        bool interstitialReady;

        public static Admob Instance() => instance ??= new Admob();

        /// <summary>A fresh run: a new instance, no handlers, nothing ready or shown.</summary>
        public static void Reset() => instance = null;

        public event Action<string, string> interstitialEventHandler;

        /// <summary>How many interstitials have been shown.</summary>
        public int InterstitialsShown { get; private set; }

        public void initAdmob(string bannerId, string interstitialId)
        {
            this.bannerId = bannerId;
            this.interstitialId = interstitialId;
        }

        public void setNonPersonalized(bool nonPersonalized) => this.nonPersonalized = nonPersonalized;

        public bool isInterstitialReady() => interstitialReady;

        public void loadInterstitial()
        {
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, interstitialId);
        }

        /// <summary>Shows a ready interstitial and uses it up; does nothing when none is ready.</summary>
        public void showInterstitial()
        {
            if (interstitialReady)
            {
                interstitialReady = false;
                InterstitialsShown++;
                Console.WriteLine("interstitial " + interstitialId + " shown");
            }
        }
    }
}

// Stand-in for the namespace of the Google Mobile Ads plugin, which some scripts import and do not
// use; a namespace is only seen through a type in it.
namespace GoogleMobileAds.Api
{
    internal static class Placeholder
    {
    }
}
