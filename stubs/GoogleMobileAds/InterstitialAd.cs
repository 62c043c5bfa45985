// Stands in for Google Mobile Ads' InterstitialAd: one full-screen ad slot that loads, opens and
// closes by itself.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A load completes on the next frame. A shown ad uses up the load and closes after
    /// AdsSdkClock.AdOpenSeconds, or when skipped.
    /// </summary>
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };

        private readonly string m_AdUnitId;
        private bool m_Loaded;
        private bool m_Destroyed;

        public InterstitialAd(string adUnitId)
        {
            m_AdUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            AdsSdkClock.Schedule(0f, () =>
            {
                if (m_Destroyed)
                    return;
                m_Loaded = true;
                Debug.Log("AdMob stand-in: interstitial " + m_AdUnitId + " loaded");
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
                Debug.Log("AdMob stand-in: interstitial " + m_AdUnitId + " not loaded, nothing shown");
                return;
            }
            m_Loaded = false;
            Debug.Log("AdMob stand-in: interstitial " + m_AdUnitId + " opened");
            OnAdOpening(this, EventArgs.Empty);
            AdsSdkClock.OpenAd("AdMob interstitial " + m_AdUnitId, watched =>
            {
                Debug.Log("AdMob stand-in: interstitial " + m_AdUnitId + " closed");
                OnAdClosed(this, EventArgs.Empty);
            });
        }

        public void Destroy()
        {
            m_Destroyed = true;
            m_Loaded = false;
            Debug.Log("AdMob stand-in: interstitial " + m_AdUnitId + " destroyed");
        }
    }
}
