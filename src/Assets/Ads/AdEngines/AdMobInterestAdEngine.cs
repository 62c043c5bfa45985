/*
 * Wraps one Google Mobile Ads interstitial. Setup(adUnitId) creates it and routes its loaded,
 * opening and closed events to the base handlers, which re-raise them with this engine as sender.
 * This Setup must come before the other calls, and it is separate from the base Setup that starts
 * the SDK.
 */
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// One InterstitialAd per engine, made by Setup(adUnitId).
    /// </summary>
    public class AdMobInterestAdEngine : AdMobBaseAdEngine, IAdMobInterestAdEngine
    {
        private InterstitialAd m_Interstitial;

        public void Setup(string adUnitId)
        {
            m_Interstitial = new InterstitialAd(adUnitId);
            m_Interstitial.OnAdLoaded += HandleAdLoaded;
            m_Interstitial.OnAdOpening += HandleAdOpening;
            m_Interstitial.OnAdClosed += HandleAdClosed;
        }

        public bool IsLoaded()
        {
            return m_Interstitial.IsLoaded();
        }

        public void LoadAd(AdRequest request)
        {
            m_Interstitial.LoadAd(request);
        }

        public override void Show()
        {
            m_Interstitial.Show();
        }

        public override void Destroy()
        {
            m_Interstitial.Destroy();
        }
    }
}
