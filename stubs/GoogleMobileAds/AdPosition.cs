// Stands in for Google Mobile Ads' AdPosition, where a banner sits on the screen.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdMobBannerAdUnit casts Assets.Ads.Models.AdUnitPosition to this type, so the members of both
    /// must stay in the same order.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
