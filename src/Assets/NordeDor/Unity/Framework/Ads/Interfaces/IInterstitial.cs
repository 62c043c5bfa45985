/*
 * Interstitial shown for a placement zone; Show returns a bool result.
 */
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IInterstitial:IAd
    {
        bool Show(InterestPosition placementZone);
    }
}
