/*
 * AdMob interstitial engine set up from a unit id; LoadAd requests an ad and IsLoaded reports
 * readiness.
 */
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobInterestAdEngine : IAdMobBaseAdEngine
    {
        void Setup(string adUnitId);

        bool IsLoaded();

        void LoadAd(AdRequest request);
    }
}
