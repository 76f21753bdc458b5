// Stand-ins for the ad networks: AdMob (admob), Heyzap, AppLovin, Unity Ads
// (UnityEngine.Advertisements) and StartApp. No ad is fetched; each show prints one line, and
// inits and removes print nothing.
using System;
using System.Collections.Generic;

namespace admob
{
    public class Admob
    {
        static Admob instance;

        // The tags of the banners on screen.
        public readonly HashSet<string> banners = new HashSet<string>();
        bool interstitialLoaded;

        public static Admob Instance() { return instance ?? (instance = new Admob()); }

        public void initAdmob(string bannerUnitId, string interstitialUnitId) { }

        /// <summary>
        /// The interstitial counts as loaded at once here, while the real AdMob plugin fetches it
        /// over the network and becomes ready only later.
        /// </summary>
        public void loadInterstitial() { interstitialLoaded = true; }

        public bool isInterstitialReady() { return interstitialLoaded; }

        public void showInterstitial()
        {
            interstitialLoaded = false;
            Console.WriteLine("ad: AdMob interstitial");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string tag)
        {
            banners.Add(tag);
            Console.WriteLine("ad: AdMob banner " + tag);
        }

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string unitId, string tag)
        {
            banners.Add(tag);
            Console.WriteLine("ad: AdMob native banner " + tag);
        }

        public void removeBanner(string tag) { banners.Remove(tag); }

        public void removeNativeBanner(string tag) { banners.Remove(tag); }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public AdSize(int width, int height) { }
    }

    public static class AdPosition
    {
        public const int TOP_LEFT = 0, TOP_CENTER = 1, TOP_RIGHT = 2, BOTTOM_CENTER = 3;
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options) { }
    }

    public static class HZInterstitialAd
    {
        public static void Fetch() { }
        public static void Show() { Console.WriteLine("ad: Heyzap interstitial"); }
    }

    public static class HZIncentivizedAd
    {
        // Nothing fetches an incentivized ad, so none is ever available.
        public static bool IsAvailable() { return false; }
    }
}

public static class AppLovin
{
    public static void SetSdkKey(string key) { }
    public static void PreloadInterstitial() { }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;
        public static void Initialize(string gameId) { initialized = true; }
        /// <summary>
        /// Ready as soon as Initialize is called, unlike Unity Ads, which loads ads after
        /// initializing.
        /// </summary>
        public static bool IsReady() { return initialized; }
        public static void Show() { Console.WriteLine("ad: Unity Ads video"); }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void init() { }
        public static void loadAd() { }
        public static void showAd() { Console.WriteLine("ad: StartApp interstitial"); }
    }
}
