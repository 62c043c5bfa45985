using System;
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// What the AdMob banner, interstitial and rewarded engines share: the SDK start-up through
    /// MobileAds and the five ad events. Initialisation is MobileAds' state, so every AdMob engine
    /// sees it, whichever one ran Setup. The SDK neither fails loads nor has clicks, so
    /// OnAdFailedToLoad and OnAdLeavingApplication are never raised.
    /// </summary>
    public abstract class AdMobBaseAdEngine : IAdMobBaseAdEngine
    {
        public event EventHandler<EventArgs> OnEngineInitialised = delegate { };
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };

        protected AdMobBaseAdEngine()
        {
            MobileAds.OnInitialized += () => OnEngineInitialised(this, EventArgs.Empty);
        }

        /// <summary>
        /// Expects AdMobBundleSettings.
        /// </summary>
        public void Setup(AdNetworkBundleSettings settings)
        {
            Setup((AdMobBundleSettings)settings);
        }

        public void Setup(AdMobBundleSettings settings)
        {
            MobileAds.Initialize(settings.AppId);
        }

        public bool Initialised()
        {
            return MobileAds.IsInitialized;
        }

        public abstract void Show();

        public abstract void Destroy();

        /// <summary>
        /// Handlers for the SDK object's events; they re-raise with this engine as sender.
        /// </summary>
        protected void HandleAdLoaded(object sender, EventArgs args)
        {
            OnAdLoaded(this, args);
        }

        protected void HandleAdOpening(object sender, EventArgs args)
        {
            OnAdOpening(this, args);
        }

        protected void HandleAdClosed(object sender, EventArgs args)
        {
            OnAdClosed(this, args);
        }
    }
}
