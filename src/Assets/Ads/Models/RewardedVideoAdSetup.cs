/*
 * Unit setup subtype for rewarded video that adds no fields.
 */
namespace Assets.Ads.Models
{
    public class RewardedVideoAdSetup : AdUnitSetup
    {
    }
}
