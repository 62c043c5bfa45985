/*
 * Unit setup extended with a banner size and a screen position.
 */
namespace Assets.Ads.Models
{
    public class BannerAdUnitSetup : AdUnitSetup
    {
        public BannerAdSize AdSize;
        public AdUnitPosition AdPosition;
    }
}
