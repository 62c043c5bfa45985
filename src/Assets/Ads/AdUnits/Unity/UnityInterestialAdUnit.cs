/*
 * Presents a Unity Ads placement as an interstitial unit. SetupUnit only records the placement id
 * and marks the unit initialised. It neither initialises the engine nor subscribes to engine
 * events. Readiness is therefore queried per placement id, and each outcome arrives through the
 * result callback passed with that Show call. Finished and skipped results raise OnAdShown, and a
 * failed one raises OnAdFailedToLoad.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Ads.AdUnits.Unity
{
    public class UnityInterestialAdUnit : AdUnit, IInterstitialUnit
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };
        private readonly IUnityAdEngine _unityAdEngine;
        string UnityAdId;

        public UnityInterestialAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
        {
            _unityAdEngine = adEngineFactory.GetUnity();
        }

        public string GetUnitId()
        {
            return UnityAdId;
        }

        public bool IsReady()
        {
            CheckInitialised();
            // Readiness is checked for this unit's placement id on the shared Unity engine.
            return _unityAdEngine.IsReady(UnityAdId);
        }

        public void SetupUnit(InterestialAdUnitSetup setup)
        {
            UnityAdId = setup.AdUnitId;

            _initialised = true;
        }

        public bool Show()
        {
            ShowRequest();
            if (IsReady())
            {
                // Each show gets fresh options whose resultCallback sends the outcome to
                // HandleShowResult.
                UnityAdShowOptions showOptions = new UnityAdShowOptions
                {
                    Options = new UnityEngine.Advertisements.ShowOptions
                    {
                        resultCallback = HandleShowResult
                    }
                };
                _unityAdEngine.Show(UnityAdId, showOptions);
                return true;
            }
            // Unlike the Tapjoy units, this unit requests no load when nothing is ready; it just
            // returns false.
            return false;
        }

        void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
        {
            switch (result)
            {
                // OnAdShown is raised here, once the ad has ended, rather than when Show is
                // called.
                case UnityEngine.Advertisements.ShowResult.Finished:
                    OnAdShown(this, new AdUnitEventArguments(){_AdUnit = AdUnitId});
                    break;
                case UnityEngine.Advertisements.ShowResult.Skipped:
                    OnAdShown(this, new AdUnitEventArguments(){_AdUnit = AdUnitId});
                    break;  
                // A show failure is reported through the load-failure event with a fixed message.
                case UnityEngine.Advertisements.ShowResult.Failed:
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs {Message = "Unity fail to show"});
                    break;
            }
        }

        /// <summary>
        /// Left empty: this override requests no content, and readiness comes only from the
        /// engine's per-placement check.
        /// </summary>
        protected override void SpecificLoad()
        {
        }

        protected override IAdEngine GetEngine()
        {
            return _unityAdEngine;
        }
    }
}
