/*
 * AdMob settings that add an app id; the constructor sets Network, so objects from the factory and
 * from Clone are both tagged correctly, and Clone deep-copies the units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class AdMobBundleSettings : AdNetworkBundleSettings
    {
        public string AppId;

        public AdMobBundleSettings()
        {
            Network = AdNetwork.AdMob;
        }

        public override AdNetworkBundleSettings Clone()
        {
            return new AdMobBundleSettings
            {
                AppId = AppId,
                AdUnits = CloneUnits()
            };
        }
    }
}
