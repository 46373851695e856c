// Stand-in for the ad service: it serves no ad, and prints what a player would see.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { SmartBanner }

    public enum AdPosition { Bottom }

    public class BannerView(string adUnitId, AdSize size, AdPosition position)
    {
        public void LoadAd(AdRequest request) => Console.WriteLine($"Banner {adUnitId} ({size}) shows at the {position}");
        public void Hide() => Console.WriteLine($"Banner {adUnitId} hidden");
        public void Destroy() => Console.WriteLine($"Banner {adUnitId} destroyed");
    }

    public class InterstitialAd(string adUnitId)
    {
        bool loaded;

        /// <summary>
        /// The ad counts as loaded at once and never fails here; the real SDK loads asynchronously
        /// over the network.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() => Console.WriteLine($"Interstitial {adUnitId} shows");
        public void Destroy() => Console.WriteLine($"Interstitial {adUnitId} destroyed");
    }
}
