/*
 * Banner size a unit requests; TestingScene picks CalsicBanner when the unit name contains
 * Classic.
 */
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models
{
    public enum BannerAdSize
    {
        CalsicBanner,
        SmartBanner
    }
}
