/*
 * AppLovin engine with two flows, each with loaded and closed events. Plain interstitials use
 * PreloadInterstitial, HasPreloadedInterstitial and ShowInterstitial. Rewarded interstitials use
 * LoadRewardedInterstitial, IsIncentInterstitialReady and ShowRewardedInterstitial, and their
 * rewards come through OnAdRewarded.
 */
using System;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAppLovinAdEngine : IAdEngine
    {
        void Setup(AppLovinBundleSettings settings);

        bool HasPreloadedInterstitial();

        void ShowInterstitial();

        void PreloadInterstitial();

        bool IsIncentInterstitialReady();

        void ShowRewardedInterstitial();

        void LoadRewardedInterstitial();

        void ProceesAppLovinEvent(string eventName);

        event EventHandler<EventArgs> OnInterestialLoaded;

        event EventHandler<EventArgs> OnIterestialClosed;

        event EventHandler<EventArgs> OnRewardedVideoLoaded;

        event EventHandler<EventArgs> OnRewardedVideoClosed;

        event EventHandler<AdRewardEventParams> OnAdRewarded;
    }
}
