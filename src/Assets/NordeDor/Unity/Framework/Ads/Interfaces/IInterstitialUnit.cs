/*
 * Single interstitial unit configured by SetupUnit with an InterestialAdUnitSetup; Show returns a
 * bool.
 */
using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IInterstitialUnit:IAdUnit, IAd
    {
        void SetupUnit(InterestialAdUnitSetup setup);

        bool Show();

        string GetUnitId();
    }
}
