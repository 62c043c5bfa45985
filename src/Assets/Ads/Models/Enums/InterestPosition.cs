/*
 * Placement zone passed when showing an interstitial; the testing scene uses Test.
 */
namespace Assets.Ads.Models.Enums
{
    public enum InterestPosition
    {
        Basic,
        ExitGame,
        InGame,
        Test
    }
}
