/*
 * Unit setup subtype that adds no fields to the base unit id.
 */
namespace Assets.Ads.Models
{
    public class InterestialAdUnitSetup : AdUnitSetup
    {
    }
}
