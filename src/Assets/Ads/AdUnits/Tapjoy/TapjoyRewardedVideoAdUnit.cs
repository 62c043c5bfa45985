/*
 * Wraps the shared Tapjoy engine as a rewarded-video unit and forwards its load, fail, open and
 * close events with this unit as sender. A small integer state tracks each show. Show stores the
 * caller's callback and marks the video as showing. The engine's reward event marks it rewarded
 * and raises OnRewarded. The close event then tells the callback true or false according to that
 * state, resets the state and requests new content. SetupUnit must run first, because it
 * initialises the engine and sets the initialised flag.
 */
using System;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Ads.AdUnits.Tapjoy
{
    public class TapjoyRewardedVideoAdUnit : AdUnit, IRewardedVideoUnit
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };
        public event EventHandler<AdUnitRewardEventArguments> OnRewarded = delegate { };

        private readonly ITapjoyAdEngine _tapjoyAdEngine;
        private string _placementId;

        public TapjoyRewardedVideoAdUnit(SpecificAdUnit adUnitId, IAdEngineFactory adEngineFactory) : base(adUnitId)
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

        public void SetupUnit(RewardedVideoAdSetup setup)
        {
            _placementId = setup.AdUnitId;
            _tapjoyAdEngine.Init(_placementId);

            _tapjoyAdEngine.OnAdLoaded += (sender, args) => OnAdLoaded(this, args);
            _tapjoyAdEngine.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(this, args);
            _tapjoyAdEngine.OnAdOpening += (sender, args) => OnAdOpening(this, args);
            _tapjoyAdEngine.OnAdClosed += (sender, args) => OnAdClosed(this, args);

            // For the callback to get true, the reward event must arrive before the close event.
            _tapjoyAdEngine.OnAdRewarded += HandleRewardBasedVideoRewarded;
            _tapjoyAdEngine.OnAdClosed += HandleRewardBasedVideoClosed;
            _initialised = true;
        }

        void HandleRewardBasedVideoRewarded(object sender, AdRewardEventParams args)
        {
            // State 1, which the close handler reads to decide the callback's result.
            m_RewardState = VIDEO_REWARDED;
            // Passes the engine's reward Amount and Type through unchanged, tagged with this
            // unit's setup.
            OnRewarded(this, new AdUnitRewardEventArguments{_AdUnit = GetUnitSetup(), Amount = args.Amount, Type = args.Type});
        }

        void HandleRewardBasedVideoClosed(object sender, EventArgs e)
        {
            // Example: if the viewer closes the video before the engine signals a reward, the
            // state is still 2 (showing) and the callback receives false.
            if (m_RewardState == VIDEO_REWARDED)
            {
                SIGNAL_VIDEO_RESAULT(true);
            }
            else
            {
                SIGNAL_VIDEO_RESAULT(false);
            }

            // Resets the state to 0 and requests the next video so the unit can become ready
            // again.
            m_RewardState = VIDEO_CLOSE;
            Load();
        }


        /// <summary>
        /// Assigned only by a Show call that finds content ready; the close handler invokes it.
        /// </summary>
        Action<bool> SIGNAL_VIDEO_RESAULT = null;
        int m_RewardState;
        int VIDEO_SHOWING = 2;
        int VIDEO_REWARDED = 1;
        int VIDEO_CLOSE = 0;

        public bool Show(Action<bool> callback)
        {
            ShowRequest();
            if (IsReady())
            {
                // The callback is stored only when content is ready; otherwise the previous one
                // stays in place.
                SIGNAL_VIDEO_RESAULT = callback;
                m_RewardState = VIDEO_SHOWING;
                _tapjoyAdEngine.ShowContent();
                OnAdShown(this, new AdUnitEventArguments {_AdUnit = AdUnitId});
                return true;
            }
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
