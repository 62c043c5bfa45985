/*
 * AdMob banner engine: SetupAd fixes unit id, size and position, LoadAd sends a request, and the
 * engine can be hidden or report its dimensions.
 */
using GoogleMobileAds.Api;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.AdEngines
{
    public interface IAdMobBannerAdEngine : IAdMobBaseAdEngine
    {
        void SetupAd(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void Hide();

        float GetHeight();

        float GetWidth();
    }
}
