// Stands in for Google Mobile Ads' RewardBasedVideoAd: a rewarded video slot that loads a unit id,
// plays, grants its reward and closes by itself.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// One object per engine, so each unit hears only its own video. A load completes on the next
    /// frame; a shown video watched to the end (AdsSdkClock.AdOpenSeconds) grants its reward, then
    /// closes; a skipped one only closes.
    /// </summary>
    public class RewardBasedVideoAd
    {
        private const string RewardType = "Reward";
        private const double RewardAmount = 1;

        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<AdRewardEventParams> OnAdRewarded = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };

        private string m_AdUnitId;
        private bool m_Loaded;
        private bool m_Destroyed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_AdUnitId = adUnitId;
            AdsSdkClock.Schedule(0f, () =>
            {
                if (m_Destroyed)
                    return;
                m_Loaded = true;
                Debug.Log("AdMob stand-in: rewarded video " + adUnitId + " loaded");
                OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            if (!m_Loaded)
            {
                Debug.Log("AdMob stand-in: rewarded video " + m_AdUnitId + " not loaded, nothing shown");
                return;
            }
            m_Loaded = false;
            var adUnitId = m_AdUnitId;
            Debug.Log("AdMob stand-in: rewarded video " + adUnitId + " opened");
            OnAdOpening(this, EventArgs.Empty);
            AdsSdkClock.OpenAd("AdMob rewarded video " + adUnitId, watched =>
            {
                if (watched)
                {
                    Debug.Log("AdMob stand-in: rewarded video " + adUnitId + " rewarded " + RewardAmount + " " + RewardType);
                    OnAdRewarded(this, new AdRewardEventParams { Type = RewardType, Amount = RewardAmount });
                }
                Debug.Log("AdMob stand-in: rewarded video " + adUnitId + " closed");
                OnAdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            m_Destroyed = true;
            m_Loaded = false;
            Debug.Log("AdMob stand-in: rewarded video " + m_AdUnitId + " destroyed");
        }
    }
}
