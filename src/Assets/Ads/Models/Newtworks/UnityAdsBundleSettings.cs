/*
 * Unity Ads settings that add a key, which starts as a fixed text value; the constructor sets
 * Network, and Clone copies the key together with cloned units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class UnityAdsBundleSettings : AdNetworkBundleSettings
    {
        public string UnityKey = "DEFAULT";

        public UnityAdsBundleSettings()
        {
            Network = AdNetwork.Unity;
        }

        public override AdNetworkBundleSettings Clone()
        {
            return new UnityAdsBundleSettings
            {
                UnityKey = UnityKey,
                AdUnits = CloneUnits()
            };
        }
    }
}
