using System;
using System.Collections.Generic;
using System.Linq;
using AdColony;
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// Over the AdColony SDK, whose configuration, zones and events are shared by the whole app, so
    /// every engine relays every SDK event. Setup configures the SDK with the bundle's units as
    /// zones. The SDK has no clicks, expiry or purchase offers, so OnClicked, OnExpiring and
    /// OnIAPOpportunity are never raised.
    /// </summary>
    public class AdColonyAdEngine : IAdColonyAdEngine
    {
        public event EventHandler<EventArgs> OnEngineInitialised = delegate { };
        public event Action<InterstitialAd> OnRequestInterstitial = delegate { };
        public event Action<string> OnRequestInterstitialFailedWithZone = delegate { };
        public event Action<InterstitialAd> OnOpened = delegate { };
        public event Action<InterstitialAd> OnClosed = delegate { };
        public event Action<InterstitialAd> OnExpiring = delegate { };
        public event Action<List<Zone>> OnConfigurationCompleted = delegate { };
        public event Action<InterstitialAd> OnClicked = delegate { };
        public event Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity = delegate { };
        /// <summary>
        /// Zone id, success, reward name, reward amount, as the SDK gives them.
        /// </summary>
        public event Action<string, bool, string, int> OnRewardGranted = delegate { };

        public AdColonyAdEngine()
        {
            AdColony.Ads.OnConfigurationCompleted += zones =>
            {
                OnConfigurationCompleted(zones);
                OnEngineInitialised(this, EventArgs.Empty);
            };
            AdColony.Ads.OnRequestInterstitial += ad => OnRequestInterstitial(ad);
            AdColony.Ads.OnRequestInterstitialFailedWithZone += zoneId => OnRequestInterstitialFailedWithZone(zoneId);
            AdColony.Ads.OnOpened += ad => OnOpened(ad);
            AdColony.Ads.OnClosed += ad => OnClosed(ad);
            AdColony.Ads.OnRewardGranted += (zoneId, success, name, amount) => OnRewardGranted(zoneId, success, name, amount);
        }

        /// <summary>
        /// Expects AdColonyBundleSettings.
        /// </summary>
        public void Setup(AdNetworkBundleSettings settings)
        {
            Setup((AdColonyBundleSettings)settings);
        }

        public void Setup(AdColonyBundleSettings settings)
        {
            var options = new AppOptions
            {
                AppVersion = string.Format(AdColonyBundleSettings.SetupVersionStringTemplate, settings.Version)
            };
            AdColony.Ads.Configure(settings.AdColonyKey, options, settings.AdUnits.Select(x => x.UnitId).ToArray());
        }

        public bool Initialised()
        {
            return AdColony.Ads.IsConfigured;
        }

        public void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            AdColony.Ads.RequestInterstitialAd(zoneId, adOptions);
        }

        public void ShowAd(InterstitialAd ad)
        {
            AdColony.Ads.ShowAd(ad);
        }

        public void SetAppOptions(AppOptions options)
        {
            AdColony.Ads.SetAppOptions(options);
        }

        public AppOptions GetAppOptions()
        {
            return AdColony.Ads.GetAppOptions();
        }

        public Zone GetZone(string zoneId)
        {
            return AdColony.Ads.GetZone(zoneId);
        }

        public void CancelAd(InterstitialAd ad)
        {
            AdColony.Ads.CancelAd(ad);
        }
    }
}
