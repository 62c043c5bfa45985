/*
 * AdColony settings that add a version string and a key; the constructor sets Network, and Clone
 * copies both strings together with deep copies of the units.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models.Newtworks
{
    [Serializable]
    public class AdColonyBundleSettings : AdNetworkBundleSettings
    {
        public string Version;

        public string AdColonyKey;

        /// <summary>
        /// {0} is the slot for a string.Format argument.
        /// </summary>
        public const string SetupVersionStringTemplate = "version:{0},store:google";

        public  AdColonyBundleSettings()
        {
            Network = AdNetwork.AdColony;
        }

        public override AdNetworkBundleSettings Clone()
        {
            return new AdColonyBundleSettings
            {
                Version = Version,
                AdColonyKey = AdColonyKey,
                AdUnits = CloneUnits()
            };
        }
    }
}
