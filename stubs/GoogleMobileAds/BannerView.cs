// Stands in for Google Mobile Ads' BannerView: one banner slot that loads, shows and hides.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A load completes on the next frame. Show and Hide only change visibility; a banner stays up
    /// until hidden.
    /// </summary>
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };

        private readonly string m_AdUnitId;
        private readonly AdSize m_Size;
        private readonly AdPosition m_Position;
        private bool m_Loaded;
        private bool m_Destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_AdUnitId = adUnitId;
            m_Size = adSize;
            m_Position = position;
        }

        public void LoadAd(AdRequest request)
        {
            AdsSdkClock.Schedule(0f, () =>
            {
                if (m_Destroyed)
                    return;
                m_Loaded = true;
                Debug.Log("AdMob stand-in: banner " + m_AdUnitId + " (" + m_Size + ") loaded");
                OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            Debug.Log("AdMob stand-in: banner " + m_AdUnitId + " shown at " + m_Position + (m_Loaded ? "" : ", nothing loaded yet"));
        }

        public void Hide()
        {
            Debug.Log("AdMob stand-in: banner " + m_AdUnitId + " hidden");
        }

        public void Destroy()
        {
            m_Destroyed = true;
            m_Loaded = false;
            Debug.Log("AdMob stand-in: banner " + m_AdUnitId + " destroyed");
        }

        public float GetHeightInPixels()
        {
            return m_Size.HeightInPixels();
        }

        public float GetWidthInPixels()
        {
            return m_Size.WidthInPixels();
        }
    }
}
