// Stands in for the AdColony SDK's entry point: configure with zones, request an ad per zone, show
// it, and the SDK's events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AdColony
{
    /// <summary>
    /// SDK-wide state: configuration and the zones it knows. Configure, requests and their events
    /// complete on the next frame; a shown ad closes by itself after AdsSdkClock.AdOpenSeconds. With
    /// no portal to say which zones reward, every ad watched to the end grants its zone's reward.
    /// </summary>
    public static class Ads
    {
        private const string RewardName = "Reward";
        private const int RewardAmount = 1;

        public static event Action<List<Zone>> OnConfigurationCompleted = delegate { };
        public static event Action<InterstitialAd> OnRequestInterstitial = delegate { };
        public static event Action<string> OnRequestInterstitialFailedWithZone = delegate { };
        public static event Action<InterstitialAd> OnOpened = delegate { };
        public static event Action<InterstitialAd> OnClosed = delegate { };

        /// <summary>
        /// Zone id, success, reward name, reward amount.
        /// </summary>
        public static event Action<string, bool, string, int> OnRewardGranted = delegate { };

        public static bool IsConfigured { get; private set; }

        private static bool s_Configuring;
        private static AppOptions s_AppOptions;
        private static readonly List<Zone> s_Zones = new List<Zone>();

        static Ads()
        {
            AdsSdkClock.AppEnded += () =>
            {
                OnConfigurationCompleted = delegate { };
                OnRequestInterstitial = delegate { };
                OnRequestInterstitialFailedWithZone = delegate { };
                OnOpened = delegate { };
                OnClosed = delegate { };
                OnRewardGranted = delegate { };
                IsConfigured = false;
                s_Configuring = false;
                s_AppOptions = null;
                s_Zones.Clear();
            };
        }

        /// <summary>
        /// A second call while started or done is ignored.
        /// </summary>
        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            if (IsConfigured || s_Configuring)
            {
                Debug.Log("AdColony stand-in: already configured, " + appId + " ignored");
                return;
            }
            s_Configuring = true;
            s_AppOptions = appOptions;
            AdsSdkClock.Schedule(0f, () =>
            {
                s_Configuring = false;
                IsConfigured = true;
                s_Zones.AddRange(zoneIds.Select(x => new Zone { Identifier = x }));
                Debug.Log("AdColony stand-in: configured app " + appId + " with zones " + string.Join(", ", zoneIds));
                OnConfigurationCompleted(new List<Zone>(s_Zones));
            });
        }

        public static void SetAppOptions(AppOptions options)
        {
            s_AppOptions = options;
            Debug.Log("AdColony stand-in: app options set to " + options.AppVersion);
        }

        public static AppOptions GetAppOptions()
        {
            return s_AppOptions;
        }

        /// <summary>
        /// Null for a zone the SDK was not configured with.
        /// </summary>
        public static Zone GetZone(string zoneId)
        {
            return s_Zones.FirstOrDefault(x => x.Identifier == zoneId);
        }

        /// <summary>
        /// Fails for a zone the SDK was not configured with.
        /// </summary>
        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            AdsSdkClock.Schedule(0f, () =>
            {
                if (GetZone(zoneId) == null)
                {
                    Debug.Log("AdColony stand-in: request for zone " + zoneId + " failed, zone not configured");
                    OnRequestInterstitialFailedWithZone(zoneId);
                    return;
                }
                Debug.Log("AdColony stand-in: ad for zone " + zoneId + " loaded");
                OnRequestInterstitial(new InterstitialAd(zoneId));
            });
        }

        public static void ShowAd(InterstitialAd ad)
        {
            if (ad.Shown)
            {
                Debug.Log("AdColony stand-in: ad for zone " + ad.ZoneId + " already shown, nothing shown");
                return;
            }
            ad.Shown = true;
            ad.Open = true;
            Debug.Log("AdColony stand-in: ad for zone " + ad.ZoneId + " opened");
            OnOpened(ad);
            AdsSdkClock.Schedule(AdsSdkClock.AdOpenSeconds, () =>
            {
                if (!ad.Open)
                    return;
                Debug.Log("AdColony stand-in: ad for zone " + ad.ZoneId + " rewarded " + RewardAmount + " " + RewardName);
                OnRewardGranted(ad.ZoneId, true, RewardName, RewardAmount);
                Close(ad, "closed");
            });
        }

        /// <summary>
        /// Closes an open ad at once, without its reward.
        /// </summary>
        public static void CancelAd(InterstitialAd ad)
        {
            if (!ad.Open)
            {
                Debug.Log("AdColony stand-in: ad for zone " + ad.ZoneId + " not open, nothing cancelled");
                return;
            }
            Close(ad, "cancelled");
        }

        private static void Close(InterstitialAd ad, string how)
        {
            ad.Open = false;
            Debug.Log("AdColony stand-in: ad for zone " + ad.ZoneId + " " + how);
            OnClosed(ad);
        }
    }
}
