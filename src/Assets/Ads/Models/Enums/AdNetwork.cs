/*
 * Ad networks the engine factory can serve through GetEngine.
 */
namespace Assets.Ads.Models.Enums
{
    public enum AdNetwork
    {
        Unity,
        AdColony,
        AdMob,
        AppLovin,
        Tapjoy
    }
}
