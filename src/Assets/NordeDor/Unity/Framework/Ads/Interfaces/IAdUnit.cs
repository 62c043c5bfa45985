/*
 * Single ad unit: adds Load and access to its SpecificAdUnit configuration.
 */
using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IAdUnit:IAd
    {
        void Load();

        SpecificAdUnit GetUnitSetup();
    }
}
