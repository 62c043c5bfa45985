using System;
using Assets.Ads.AdEngines;
using Assets.Ads.AdUnits.Admob;
using Assets.Ads.AdUnits.Applovin;
using Assets.Ads.AdUnits.Tapjoy;
using Assets.Ads.AdUnits.Unity;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;

namespace Assets.Ads
{
    /// <summary>
    /// Builds the unit class for a configured unit's network and type.
    /// </summary>
    public static class AdUnitFactory
    {
        /// <summary>
        /// Gives default(T) when no unit class exists for the network and type (AdColony has none,
        /// banners exist only for AdMob) or when the class is not a T. The unit is made only when it
        /// fits, so no engine is taken from the factory for nothing.
        /// </summary>
        public static T CreateUnit<T>(SpecificAdUnit unit, IAdEngineFactory engineFactory)
        {
            var unitClass = GetUnitClass(unit.Network, unit.Type);
            if (unitClass == null || !typeof(T).IsAssignableFrom(unitClass))
            {
                return default(T);
            }
            return (T)Activator.CreateInstance(unitClass, unit, engineFactory);
        }

        private static Type GetUnitClass(AdNetwork network, AdType type)
        {
            switch (network)
            {
                case AdNetwork.AdMob:
                    switch (type)
                    {
                        case AdType.Banner:
                            return typeof(AdMobBannerAdUnit);
                        case AdType.Interest:
                            return typeof(AdMobInterestialAdUnit);
                        case AdType.RewardedVideo:
                            return typeof(AdMobRewardedVideoAdUnit);
                    }
                    break;
                case AdNetwork.AppLovin:
                    switch (type)
                    {
                        case AdType.Interest:
                            return typeof(AppLovinInterestialAdUnit);
                        case AdType.RewardedVideo:
                            return typeof(AppLovinRewardedVideoAdUnit);
                    }
                    break;
                case AdNetwork.Tapjoy:
                    switch (type)
                    {
                        case AdType.Interest:
                            return typeof(TapjoyInterestialAdUnit);
                        case AdType.RewardedVideo:
                            return typeof(TapjoyRewardedVideoAdUnit);
                    }
                    break;
                case AdNetwork.Unity:
                    switch (type)
                    {
                        case AdType.Interest:
                            return typeof(UnityInterestialAdUnit);
                        case AdType.RewardedVideo:
                            return typeof(UnityRewardedVideoAdUnit);
                    }
                    break;
            }
            return null;
        }
    }
}
