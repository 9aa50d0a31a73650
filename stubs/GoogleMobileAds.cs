// Stand-in for the Google Mobile Ads plug-in, with just the members that AdMobManager calls: the ad
// service is not rebuilt. A load marks the ad loaded; a show prints one line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        bool loaded;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) => loaded = true;

        public void Show()
        {
            if (loaded)
                Engine.Print("Ad: banner shown");
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded)
                Engine.Print("Ad: interstitial shown");
            loaded = false;
        }
    }
}
