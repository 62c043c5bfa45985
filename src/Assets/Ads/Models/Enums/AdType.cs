/*
 * Ad formats; TestingScene sends each configured unit to the matching creator by this value.
 */
namespace Assets.Ads.Models.Enums
{
    public enum AdType
    {
        Banner,
        Interest,
        RewardedVideo
    }
}
