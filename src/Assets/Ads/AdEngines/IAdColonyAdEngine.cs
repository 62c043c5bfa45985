using System.Collections.Generic;
using AdColony;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.AdEngines
{
    public interface IAdColonyAdEngine : IAdEngine
    {
        /// <summary>
        /// Overloads IAdEngine.Setup. Overload resolution picks by the argument's static type, so
        /// pass AdColonyBundleSettings typed as such.
        /// </summary>
        void Setup(AdColonyBundleSettings settings);

        void RequestInterstitialAd(string zoneId, AdOptions adOptions);
        
        void ShowAd(InterstitialAd ad);

        /// <summary>
        /// Must call before using any functionality from the AdColony SDK.
        /// UnityPlayerActivity will always be the base activity
        /// Values entered for app_id and all_zone_ids should match those created/managed on the AdColony Admin Portal (adcolony.com/manage)
        /// </summary>
        void SetAppOptions(AppOptions options);

        AppOptions GetAppOptions();

        /// <summary>
        /// Retrieves the Zone object.  Useful for determining ad availability (Results will be written to AdColony.Zone.Status
        /// Call this method when initializing from SetAppOptions to see if your ads are ready to show.
        /// </summary>
        /// <param name="zoneId">Zone identifier.</param>
        /// <returns>Zone object.</returns>
        Zone GetZone(string zoneId);
        
        void CancelAd(InterstitialAd ad);

        /// <summary>
        /// These events are plain Action delegates rather than EventHandler, so handlers receive no
        /// sender object.
        /// </summary>
        event System.Action<InterstitialAd> OnRequestInterstitial;

        event System.Action<string> OnRequestInterstitialFailedWithZone;

        event System.Action<InterstitialAd> OnOpened;

        event System.Action<InterstitialAd> OnClosed;

        event System.Action<InterstitialAd> OnExpiring;

        /// <summary>
        /// Delivers a List of Zone objects rather than EventArgs.
        /// </summary>
        event System.Action<List<Zone>> OnConfigurationCompleted;

        event System.Action<InterstitialAd> OnClicked;

        event System.Action<InterstitialAd, string, AdsIAPEngagementType> OnIAPOpportunity;

        /// <summary>
        /// All four parameters are unnamed positional values. The type alone does not say which is
        /// which.
        /// </summary>
        event System.Action<string, bool, string, int> OnRewardGranted;

    }
}
