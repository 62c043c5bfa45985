/*
 * AdMob engine contract shared by the banner, interstitial and rewarded video engines: setup from
 * AdMob settings, load and display lifecycle events using Google Mobile Ads argument types, and
 * Show and Destroy.
 */
using System;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobBaseAdEngine : IAdEngine
    {
        void Setup(AdMobBundleSettings settings);
        
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void Show();

        void Destroy();
    }
}
