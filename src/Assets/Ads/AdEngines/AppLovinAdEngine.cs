using System;
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// Over the AppLovin SDK, whose one interstitial and one rewarded video are shared by the whole
    /// app and whose events arrive as names for every engine. Loaded events go to every engine;
    /// reward and closed events only to the engine that showed the ad, so a unit never hears about
    /// another unit's show.
    /// </summary>
    public class AppLovinAdEngine : IAppLovinAdEngine
    {
        public event EventHandler<EventArgs> OnEngineInitialised = delegate { };
        public event EventHandler<EventArgs> OnInterestialLoaded = delegate { };
        public event EventHandler<EventArgs> OnIterestialClosed = delegate { };
        public event EventHandler<EventArgs> OnRewardedVideoLoaded = delegate { };
        public event EventHandler<EventArgs> OnRewardedVideoClosed = delegate { };
        /// <summary>
        /// AppLovin reports no reward type or amount, so both are left unset.
        /// </summary>
        public event EventHandler<AdRewardEventParams> OnAdRewarded = delegate { };

        private bool m_ShowingInterstitial;
        private bool m_ShowingRewarded;

        public AppLovinAdEngine()
        {
            AppLovin.OnEvent += ProceesAppLovinEvent;
        }

        /// <summary>
        /// Expects AppLovinBundleSettings.
        /// </summary>
        public void Setup(AdNetworkBundleSettings settings)
        {
            Setup((AppLovinBundleSettings)settings);
        }

        public void Setup(AppLovinBundleSettings settings)
        {
            AppLovin.InitializeSdk(settings.AppLovinKey);
        }

        public bool Initialised()
        {
            return AppLovin.IsInitialized;
        }

        public bool HasPreloadedInterstitial()
        {
            return AppLovin.HasPreloadedInterstitial();
        }

        public void ShowInterstitial()
        {
            m_ShowingInterstitial = true;
            AppLovin.ShowInterstitial();
        }

        public void PreloadInterstitial()
        {
            AppLovin.PreloadInterstitial();
        }

        public bool IsIncentInterstitialReady()
        {
            return AppLovin.IsIncentInterstitialReady();
        }

        public void ShowRewardedInterstitial()
        {
            m_ShowingRewarded = true;
            AppLovin.ShowRewardedInterstitial();
        }

        public void LoadRewardedInterstitial()
        {
            AppLovin.LoadRewardedInterstitial();
        }

        /// <summary>
        /// Takes the SDK's event names; unknown names are ignored.
        /// </summary>
        public void ProceesAppLovinEvent(string eventName)
        {
            switch (eventName)
            {
                case "SDK_INITIALIZED":
                    OnEngineInitialised(this, EventArgs.Empty);
                    break;
                case "LOADED_INTERSTITIAL":
                    OnInterestialLoaded(this, EventArgs.Empty);
                    break;
                case "HIDDEN_INTERSTITIAL":
                    if (m_ShowingInterstitial)
                    {
                        m_ShowingInterstitial = false;
                        OnIterestialClosed(this, EventArgs.Empty);
                    }
                    break;
                case "LOADED_REWARDED":
                    OnRewardedVideoLoaded(this, EventArgs.Empty);
                    break;
                case "REWARD_APPROVED":
                    if (m_ShowingRewarded)
                    {
                        OnAdRewarded(this, new AdRewardEventParams());
                    }
                    break;
                case "HIDDEN_REWARDED":
                    if (m_ShowingRewarded)
                    {
                        m_ShowingRewarded = false;
                        OnRewardedVideoClosed(this, EventArgs.Empty);
                    }
                    break;
            }
        }
    }
}
