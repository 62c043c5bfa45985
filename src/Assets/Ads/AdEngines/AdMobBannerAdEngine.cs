/*
 * Wraps one Google Mobile Ads banner. SetupAd builds the view and forwards its loaded event to the
 * base engine, and every other method passes straight to that view. SetupAd must come before
 * LoadAd, Show, Hide or Destroy, which use the view without a null check.
 */
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    /// <summary>
    /// One BannerView per engine, made by SetupAd.
    /// </summary>
    public class AdMobBannerAdEngine : AdMobBaseAdEngine, IAdMobBannerAdEngine
    {
        private BannerView m_BannerView;

        public void SetupAd(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_BannerView = new BannerView(adUnitId, adSize, position);
            // Only the loaded event is hooked, so this class never raises OnAdOpening or
            // OnAdClosed for a banner.
            m_BannerView.OnAdLoaded += HandleAdLoaded;
        }

        public void LoadAd(AdRequest request)
        {
            m_BannerView.LoadAd(request);
        }

        public override void Show()
        {
            m_BannerView.Show();
        }

        public void Hide()
        {
            m_BannerView.Hide();
        }

        public override void Destroy()
        {
            m_BannerView.Destroy();
        }

        /// <summary>
        /// -1 before SetupAd, as IBannerUnit documents for an unset banner.
        /// </summary>
        public float GetHeight()
        {
            return m_BannerView == null ? -1 : m_BannerView.GetHeightInPixels();
        }

        public float GetWidth()
        {
            // Uses the same -1 rule as GetHeight.
            return m_BannerView == null ? -1 : m_BannerView.GetWidthInPixels();
        }
    }
}
