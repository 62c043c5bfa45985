/*
 * Wraps the shared Tapjoy engine as an interstitial ad unit. SetupUnit stores the placement id,
 * initialises the engine with it and re-raises the engine's load, fail, open and close events with
 * this unit as sender. IsReady and Show both go by the engine's content state. Closing an ad, or
 * trying to show one when no content is ready, calls Load so content is requested again. SetupUnit
 * must run before IsReady or Show, since it is what sets the initialised flag.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Ads.AdUnits.Tapjoy
{
    public class TapjoyInterestialAdUnit : AdUnit, IInterstitialUnit
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };

        private readonly ITapjoyAdEngine _tapjoyAdEngine;
        private string _placementId;

        public TapjoyInterestialAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
        {
            _tapjoyAdEngine = adEngineFactory.GetTapjoy();
        }

        public string GetUnitId()
        {
            return _placementId;
        }

        public bool IsReady()
        {
            CheckInitialised();
            return _tapjoyAdEngine.IsContentReady();
        }

        public void SetupUnit(InterestialAdUnitSetup setup)
        {
            _placementId = setup.AdUnitId;
            _tapjoyAdEngine.Init(_placementId);

            // The forwarding lambdas put this unit in place of the engine as sender, so
            // subscribers see the unit rather than the engine.
            _tapjoyAdEngine.OnAdLoaded += (sender, args) => OnAdLoaded(this, args);
            _tapjoyAdEngine.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(this, args);
            _tapjoyAdEngine.OnAdOpening += (sender, args) => OnAdOpening(this, args);
            _tapjoyAdEngine.OnAdClosed += (sender, args) => OnAdClosed(this, args);

            // After a close, content is requested again only if the engine reports that none is
            // ready.
            _tapjoyAdEngine.OnAdClosed += HandleInterstitialClosed;

            _initialised = true;
        }

        private void HandleInterstitialClosed(object sender, EventArgs e)
        {
            if (!IsReady())
                Load();
        }

        public bool Show()
        {
            ShowRequest();
            if (IsReady())
            {
                _tapjoyAdEngine.ShowContent();
                // Raised right after ShowContent is called, not from an engine callback.
                OnAdShown(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
                return true;
            }
            // When no content is ready, content is requested and false is returned, so the caller
            // knows nothing was shown.
            Load();
            return false;
        }

        protected override void SpecificLoad()
        {
            _tapjoyAdEngine.RequestContent();
        }

        protected override IAdEngine GetEngine()
        {
            return _tapjoyAdEngine;
        }
    }
}
