using System;
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;
using TapjoyUnity;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// Over Tapjoy: the connection is shared by the whole app, the placement made by Init is this
    /// engine's own. The SDK does not fail requests, so OnAdFailedToLoad is never raised.
    /// </summary>
    public class TapjoyAdEngine : ITapjoyAdEngine
    {
        public event EventHandler<EventArgs> OnEngineInitialised = delegate { };
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        /// <summary>
        /// Type is the reward's item id, Amount its quantity.
        /// </summary>
        public event EventHandler<AdRewardEventParams> OnAdRewarded = delegate { };

        private TJPlacement m_Placement;

        public TapjoyAdEngine()
        {
            Tapjoy.OnConnectSuccess += () => OnEngineInitialised(this, EventArgs.Empty);
        }

        /// <summary>
        /// Expects TapjoyBundleSettings.
        /// </summary>
        public void Setup(AdNetworkBundleSettings settings)
        {
            Setup((TapjoyBundleSettings)settings);
        }

        public void Setup(TapjoyBundleSettings settings)
        {
            Tapjoy.Connect(settings.TapjoySDKKey);
        }

        public bool Initialised()
        {
            return Tapjoy.IsConnected;
        }

        public void Init(string placement)
        {
            m_Placement = new TJPlacement(placement);
            m_Placement.OnContentReady += p => OnAdLoaded(this, EventArgs.Empty);
            m_Placement.OnContentShow += p => OnAdOpening(this, EventArgs.Empty);
            m_Placement.OnRewardRequest += (p, request, itemId, quantity) =>
                OnAdRewarded(this, new AdRewardEventParams { Type = itemId, Amount = quantity });
            m_Placement.OnContentDismiss += p => OnAdClosed(this, EventArgs.Empty);
        }

        public bool IsContentReady()
        {
            return m_Placement.IsContentReady();
        }

        public void ShowContent()
        {
            m_Placement.ShowContent();
        }

        public void RequestContent()
        {
            m_Placement.RequestContent();
        }
    }
}
