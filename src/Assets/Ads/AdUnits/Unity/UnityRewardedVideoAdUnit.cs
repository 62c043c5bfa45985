/*
 * Presents a Unity Ads placement as a rewarded-video unit. SetupUnit only stores the placement id.
 * Show stores the caller's callback, checks readiness for that id and gives the engine options
 * whose result callback reports the outcome. A finished video sends true to the callback and
 * raises OnRewarded, and a skipped one sends false. A failure raises OnAdFailedToLoad.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Ads.AdUnits.Unity
{
    public class UnityRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };
        public event EventHandler<AdUnitRewardEventArguments> OnRewarded = delegate { };

        private readonly IUnityAdEngine _unityAdEngine;
        Action<bool> SIGNAL_VIDEO_RESAULT = null;
        private string UnityRewardedVideoId;

        public UnityRewardedVideoAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
        {
            _unityAdEngine = adEngineFactory.GetUnity();
        }

        public string GetUnitId()
        {
            return UnityRewardedVideoId;
        }

        public bool IsReady()
        {
            CheckInitialised();
            return _unityAdEngine.IsReady(UnityRewardedVideoId);
        }

        public void SetupUnit(RewardedVideoAdSetup setup)
        {
            UnityRewardedVideoId = setup.AdUnitId;
            _initialised = true;
        }

        void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    SIGNAL_VIDEO_RESAULT(true);
                    // Only the unit setup is filled in, so Amount and Type keep their default
                    // values, unlike the Tapjoy unit, which copies them from the engine.
                    OnRewarded(this, new AdUnitRewardEventArguments{_AdUnit = GetUnitSetup()});
                    break;
                case UnityEngine.Advertisements.ShowResult.Skipped:
                    SIGNAL_VIDEO_RESAULT(false);
                    break;
                case UnityEngine.Advertisements.ShowResult.Failed:
                    // A failure is reported with empty event arguments.
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                    break;
            }
        }

        public bool Show(Action<bool> callback)
        {
            ShowRequest();
            // The callback is stored before the readiness check, so it replaces the previous one
            // even when Show returns false.
            SIGNAL_VIDEO_RESAULT = callback;
            if (IsReady())
            {
                UnityAdShowOptions showOptions = new UnityAdShowOptions
                {
                    Options = new UnityEngine.Advertisements.ShowOptions
                    {
                        resultCallback = HandleShowResult
                    }
                };

                _unityAdEngine.Show(UnityRewardedVideoId, showOptions);
                // Raised as soon as the engine's Show is called, before any result arrives. The
                // Unity interstitial instead waits for the result.
                OnAdShown(this, new AdUnitEventArguments(){_AdUnit = AdUnitId});
                return true;
            }
            // No load is requested here when nothing is ready.
            return false;
        }

        protected override IAdEngine GetEngine()
        {
            return _unityAdEngine;
        }

        /// <summary>
        /// Empty: this override requests no content itself.
        /// </summary>
        protected override void SpecificLoad()
        {
        }
    }
}
