// Stands in for Unity Ads (UnityEngine.Advertisements): initialise with the game id, ask whether a
// placement is ready, show it with a result callback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// SDK-wide state. Placements need no load call: once initialised (on the next frame) every
    /// placement is ready. A shown placement plays for AdsSdkClock.AdOpenSeconds (Finished) unless
    /// skipped (Skipped), and is ready again on the frame after.
    /// </summary>
    public static class Advertisement
    {
        public static event Action OnInitialized = delegate { };

        public static bool isInitialized { get; private set; }

        private static bool s_Initializing;

        /// <summary>
        /// Placements playing or reloading after a show.
        /// </summary>
        private static readonly HashSet<string> s_Busy = new HashSet<string>();

        static Advertisement()
        {
            AdsSdkClock.AppEnded += () =>
            {
                OnInitialized = delegate { };
                isInitialized = false;
                s_Initializing = false;
                s_Busy.Clear();
            };
        }

        /// <summary>
        /// A second call while started or done is ignored.
        /// </summary>
        public static void Initialize(string gameId)
        {
            if (isInitialized || s_Initializing)
            {
                Debug.Log("Unity Ads stand-in: already initialised, " + gameId + " ignored");
                return;
            }
            s_Initializing = true;
            AdsSdkClock.Schedule(0f, () =>
            {
                s_Initializing = false;
                isInitialized = true;
                Debug.Log("Unity Ads stand-in: initialised with game " + gameId);
                OnInitialized();
            });
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !s_Busy.Contains(placementId);
        }

        /// <summary>
        /// A placement that is not ready reports Failed at once.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            if (!IsReady(placementId))
            {
                Debug.Log("Unity Ads stand-in: placement " + placementId + " not ready, show failed");
                options.resultCallback(ShowResult.Failed);
                return;
            }
            s_Busy.Add(placementId);
            Debug.Log("Unity Ads stand-in: placement " + placementId + " showing");
            AdsSdkClock.OpenAd("Unity Ads placement " + placementId, watched =>
            {
                Debug.Log("Unity Ads stand-in: placement " + placementId + (watched ? " finished" : " skipped"));
                options.resultCallback(watched ? ShowResult.Finished : ShowResult.Skipped);
                AdsSdkClock.Schedule(0f, () =>
                {
                    s_Busy.Remove(placementId);
                    Debug.Log("Unity Ads stand-in: placement " + placementId + " ready");
                });
            });
        }
    }
}
