// Stands in for AdColony's InterstitialAd: one ad fetched for a zone, shown at most once.
namespace AdColony
{
    /// <summary>
    /// Made only by Ads.RequestInterstitialAd; Ads keeps its shown and open state.
    /// </summary>
    public class InterstitialAd
    {
        public string ZoneId { get; private set; }

        internal bool Shown;
        internal bool Open;

        internal InterstitialAd(string zoneId)
        {
            ZoneId = zoneId;
        }
    }
}
