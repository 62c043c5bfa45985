/*
 * AdMob rewarded video engine; the unit id goes with each LoadAd call rather than Setup, and
 * rewards arrive through OnAdRewarded.
 */
using System;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobRewardedVideoAdEngine : IAdMobBaseAdEngine
    {
        void Setup();

        void LoadAd(AdRequest request, string adUnit);

        bool IsLoaded();
        
        event EventHandler<AdRewardEventParams> OnAdRewarded;
    }
}
