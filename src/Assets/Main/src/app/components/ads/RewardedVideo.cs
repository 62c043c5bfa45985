/*
 * Offers a rewarded video from one of several ad SDKs. Show stores the result callback and tries
 * Unity, then AdMob, then AdColony, returning true at the first provider that reports the ad
 * shown; after each miss it asks that provider to load. The per-SDK result handlers later call the
 * stored callback, where true means the reward was earned, so Show must run before any of them
 * fires. The constructor subscribes to AdColony's reward event and to the AdMob singleton's reward
 * and close events.
 */
using System;
using Assets.Ads;
using Assets.Ads.Models;
using Assets.Ads.Models.Newtworks;
using AdColony;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

namespace Assets.Main.src.app.components.ads
{
    public class RewardedVideo : Ad,IRewardedVideo
    {
        /// <summary>
        /// The static initializers copy Interstitial's provider names once, when this type is first
        /// used.
        /// </summary>
        public static string APPLOVING =   Interstitial.APPLOVIN;
        public  static string ADMOB = Interstitial.ADMOB;
        public  static string UNITY = Interstitial.UNITY;
        public  static string ADCOLONY = Interstitial.ADCOLONY;

        /// <summary>
        /// Cap on retries after AppLovin load failures; see _OnVideoResultAdApplovin.
        /// </summary>
        public const int LOAD_RETRY = 10;

        /// <summary>
        /// Set by Show and invoked by the provider result handlers; it holds only the callback of
        /// the latest request.
        /// </summary>
        private Action<bool> SIGNAL_VIDEO_RESAULT;

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = (a, b) => { };
        public event EventHandler<EventArgs> OnAdLoaded = (a, b) => { };
        public event EventHandler<EventArgs> OnAdOpening = (a, b) => { };
        public event EventHandler<EventArgs> OnAdClosed = (a, b) => { };
      
        public event EventHandler<EventArgs> OnAdLeavingApplication = (a, b) => { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = (a, b) => { };
        public event EventHandler<AdUnitEventArguments> OnShowRequest = (a, b) => { };
        public event EventHandler<AdUnitEventArguments> OnAdLoading = (a, b) => { };
        public event EventHandler<AdUnitRewardEventArguments> OnRewarded = (a, b) => { };

       
        private RewardBasedVideoAd m_RewardBasedVideoAdClient;

      
        private AdColony.InterstitialAd _adColonyVideo;

        /// <summary>
        /// AdMob progress: ADMOB_SHOWING on show, ADMOB_REWARDED on reward and ADMOB_CLOSE (0) on
        /// close; it starts at 0.
        /// </summary>
        private int m_AdmobRewardedState = 0;
        private int ADMOB_REWARDED = 1;
        private int ADMOB_SHOWING = 2;
        private int ADMOB_CLOSE = 0;
        /// <summary>
        /// Counts consecutive AppLovin load retries; it is reset to 0 after a show or after a
        /// rewarded close.
        /// </summary>
        private int m_loads =0;

        public RewardedVideo()
        {
            // Because the subscription is made in the constructor, each instance adds its own
            // handlers to these shared SDK events.
            AdColony.Ads.OnRewardGranted += OnVideoResultAdColony;

            this.m_RewardBasedVideoAdClient = RewardBasedVideoAd.Instance;
            m_RewardBasedVideoAdClient.OnAdRewarded += HandleRewardBasedVideoRewarded;
            m_RewardBasedVideoAdClient.OnAdClosed += HandleRewardBasedVideoClosed;
        }

        private void HandleRewardBasedVideoClosed(object sender, EventArgs e)
        {
            m_AdmobRewardedState = ADMOB_CLOSE;
        }

        private void LoadUnity()
        {
          
        }

        private void LoadAdColony()
        {
            
        }

       

        public override bool IsReady()
        {
            return false;
        }


        /// <summary>
        /// Each provider is tried only if the one before it could not show, so the order sets the
        /// priority.
        /// </summary>
        public bool Show(Action<bool> callback)
        {
            SIGNAL_VIDEO_RESAULT = callback;

            bool CAN_SHOW = ShowUnity();
            if (CAN_SHOW)
            {
                VideoShown("Unity");
                return true;
            }
            LoadUnity();

            CAN_SHOW = ShowAdMob();
            if (CAN_SHOW)
            {
                VideoShown("AdMob");
                return true;
            }

            LoadRewardedAdMob();

            CAN_SHOW = ShowAdColony();
            if (CAN_SHOW)
            {
                VideoShown("AdColony");
                return true;
            }

            LoadAdColony();

            return false;
       }

        private void VideoShown(string provider)
        {
        }

        private void HandleRewardBasedVideoRewarded(object sender, AdRewardEventParams args)
        {
            m_AdmobRewardedState = ADMOB_REWARDED;
        }

        private bool IsAdMobReady()
        {
            return m_RewardBasedVideoAdClient.IsLoaded();
        }

        private  bool IsApplovinReady()
        {
            return  AppLovin.IsIncentInterstitialReady(null);
        }

        private bool IsAdColonyReady()
        {
            // An AdColony ad counts as ready only while one is held and has not expired.
            return _adColonyVideo != null && !_adColonyVideo.Expired;
        }

        /// <summary>
        /// The AdMob state is set before Show is called, so a reward event raised during the show
        /// moves it on to ADMOB_REWARDED.
        /// </summary>
        private bool ShowAdMob()
        {
            if (IsAdMobReady())
            {
                m_AdmobRewardedState = this.ADMOB_SHOWING;

                this.m_RewardBasedVideoAdClient.Show();

                return true;
            }
            else
            {
                LoadRewardedAdMob();
                return false;
            }
        }

        private void LoadRewardedAdMob()
        {
            
        }

        /// <summary>
        /// After a successful show the next ad is requested at once and the retry count is cleared.
        /// </summary>
        private bool ShowApplovin()
        {
            if (IsApplovinReady())
            {
                AppLovin.ShowRewardedInterstitial();
                LoadApplovin();
                m_loads = 0;
                return true;
            }
            LoadApplovin();

            return false;
        }

        private void LoadApplovin()
        {
           
        }

        /// <summary>
        /// Event names are matched by substring in this order, so a name containing
        /// REWARDAPPROVEDINFO does nothing even if it also contains another of the keys.
        /// </summary>
        public void _OnVideoResultAdApplovin(string eventName)
        {
            if (eventName.Contains("REWARDAPPROVEDINFO"))
            {

            }
            else if (eventName.Contains("HIDDENREWARDED"))
            {
                m_loads = 0;
                // A hidden rewarded ad counts as earned, so the callback gets true and the next ad
                // is requested.
                SIGNAL_VIDEO_RESAULT(true);
                AppLovin.LoadRewardedInterstitial(null);
            }
            else if (eventName.Contains("LOADREWARDEDFAILED"))
            {
                // With m_loads starting at 0, this check passes for the values 0 through 10, so a
                // run of failures triggers at most 11 reloads before it stops.
                if (m_loads <= LOAD_RETRY)
                {
                    m_loads++;
                    AppLovin.LoadRewardedInterstitial(null);
                }

            }
        }

        private bool ShowAdColony()
        {
            if (IsAdColonyReady())
            {
                AdColony.Ads.ShowAd(_adColonyVideo);
                return  true;
            }
            return false;
        }

        /// <summary>
        /// Passes AdColony's success flag straight to the callback; the zone, name and amount are
        /// ignored.
        /// </summary>
        private void OnVideoResultAdColony(string zoneId, bool success, string name, int amount)
        {
            SIGNAL_VIDEO_RESAULT(success);
        }

        private bool IsUnityReady()
        {
            return false;
        }

        /// <summary>
        /// Only Finished reports true; Skipped and Failed do not call the callback at all.
        /// </summary>
        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case UnityEngine.Advertisements.ShowResult.Finished:
                    SIGNAL_VIDEO_RESAULT(true);
                    break;
                case ShowResult.Skipped:
                    break;
                case ShowResult.Failed:
                    break;
            }
        }

        private bool ShowUnity()
        {
            if (IsUnityReady())
            {
                var showOptions = new ShowOptions {resultCallback = HandleShowResult};
                return true;
            }

            return false;
        }
    }
}
