namespace Assets.Ads.Models
{
    public enum AdUnitPosition
    {
        /// <summary>
        /// AdMobBannerAdUnit casts this to GoogleMobileAds.Api.AdPosition, so the members of both
        /// must stay in the same order.
        /// </summary>
        Top,
        Bottom
    }
}
