/*
 * Wraps one rewarded video ad object. Setup() creates it and forwards its loaded, opening,
 * rewarded and closed events with this engine as sender. Setup() must run before LoadAd, IsLoaded,
 * Show or Destroy.
 */
using System;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// One RewardBasedVideoAd per engine, made by Setup(); the unit id comes with each LoadAd.
    /// </summary>
    public class AdMobRewardedVideoAdEngine : AdMobBaseAdEngine, IAdMobRewardedVideoAdEngine
    {
        public event EventHandler<AdRewardEventParams> OnAdRewarded = delegate { };

        private RewardBasedVideoAd m_RewardBasedVideo;

        public void Setup()
        {
            m_RewardBasedVideo = new RewardBasedVideoAd();
            m_RewardBasedVideo.OnAdLoaded += HandleAdLoaded;
            m_RewardBasedVideo.OnAdOpening += HandleAdOpening;
            // The base class has no reward handler, so the reward is re-raised here and the SDK's
            // args are passed on as they are.
            m_RewardBasedVideo.OnAdRewarded += (sender, args) => OnAdRewarded(this, args);
            m_RewardBasedVideo.OnAdClosed += HandleAdClosed;
        }

        public void LoadAd(AdRequest request, string adUnit)
        {
            // The unit id comes with each load rather than at construction, so one engine can load
            // different units.
            m_RewardBasedVideo.LoadAd(request, adUnit);
        }

        public bool IsLoaded()
        {
            return m_RewardBasedVideo.IsLoaded();
        }

        public override void Show()
        {
            m_RewardBasedVideo.Show();
        }

        public override void Destroy()
        {
            m_RewardBasedVideo.Destroy();
        }
    }
}
