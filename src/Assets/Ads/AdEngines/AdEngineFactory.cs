using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// Every call gives a new engine, since each unit sets up its own ad on its engine. Whether a
    /// network is initialised is its SDK's state, so engines made before or after the network's
    /// setup all see it.
    /// </summary>
    public class AdEngineFactory : IAdEngineFactory
    {
        public IAppLovinAdEngine GetAppLovin()
        {
            return new AppLovinAdEngine();
        }

        public IAdColonyAdEngine GetAdColony()
        {
            return new AdColonyAdEngine();
        }

        public IUnityAdEngine GetUnity()
        {
            return new UnityAdEngine();
        }

        public IAdMobBannerAdEngine GetAdMobBanner()
        {
            return new AdMobBannerAdEngine();
        }

        public IAdMobInterestAdEngine GetAdMobInterest()
        {
            return new AdMobInterestAdEngine();
        }

        public IAdMobRewardedVideoAdEngine GetAdMobRewardedVideo()
        {
            return new AdMobRewardedVideoAdEngine();
        }

        public ITapjoyAdEngine GetTapjoy()
        {
            return new TapjoyAdEngine();
        }

        /// <summary>
        /// For AdMob any of its three engines serves, as they share the SDK's setup; the banner one
        /// is given.
        /// </summary>
        public IAdEngine GetEngine(AdNetwork network)
        {
            switch (network)
            {
                case AdNetwork.Unity:
                    return GetUnity();
                case AdNetwork.AdColony:
                    return GetAdColony();
                case AdNetwork.AdMob:
                    return GetAdMobBanner();
                case AdNetwork.AppLovin:
                    return GetAppLovin();
                case AdNetwork.Tapjoy:
                    return GetTapjoy();
                default:
                    throw new ArgumentOutOfRangeException("network", network, "Unknown ad network");
            }
        }
    }
}
