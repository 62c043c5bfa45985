// Stands in for Google Mobile Ads' MobileAds: the SDK start-up that the AdMob engines share.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// SDK-wide state: every AdMob engine reads IsInitialized and listens to OnInitialized.
    /// </summary>
    public static class MobileAds
    {
        public static event Action OnInitialized = delegate { };

        public static bool IsInitialized { get; private set; }

        private static bool s_Initializing;

        static MobileAds()
        {
            AdsSdkClock.AppEnded += () =>
            {
                OnInitialized = delegate { };
                IsInitialized = false;
                s_Initializing = false;
            };
        }

        /// <summary>
        /// Completes on the next frame. A second call while started or done is ignored.
        /// </summary>
        public static void Initialize(string appId)
        {
            if (IsInitialized || s_Initializing)
            {
                Debug.Log("AdMob stand-in: already initialised, " + appId + " ignored");
                return;
            }
            s_Initializing = true;
            AdsSdkClock.Schedule(0f, () =>
            {
                s_Initializing = false;
                IsInitialized = true;
                Debug.Log("AdMob stand-in: initialised with app " + appId);
                OnInitialized();
            });
        }
    }
}
