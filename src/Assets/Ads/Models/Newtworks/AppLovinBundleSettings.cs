/*
 * AppLovin settings that add one key; the constructor sets Network, and Clone copies the key along
 * with fresh copies of every unit, so the two objects share none.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class AppLovinBundleSettings : AdNetworkBundleSettings
    {
        public string AppLovinKey;

        public AppLovinBundleSettings()
        {
            Network = AdNetwork.AppLovin;
        }


        public override AdNetworkBundleSettings Clone()
        {
            return new AppLovinBundleSettings()
            {
                AppLovinKey = AppLovinKey,
                AdUnits = CloneUnits()
            };
        }
    }
}
