/*
 * Tapjoy settings that add an SDK key; the constructor sets Network, and Clone copies the key and
 * gives the copy its own list of cloned units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class TapjoyBundleSettings : AdNetworkBundleSettings
    {
        public string TapjoySDKKey;

        public TapjoyBundleSettings()
        {
            Network = AdNetwork.Tapjoy;
        }

        public override AdNetworkBundleSettings Clone()
        {
            return new TapjoyBundleSettings
            {
                TapjoySDKKey = TapjoySDKKey,
                AdUnits = CloneUnits()
            };
        }
    }
}
