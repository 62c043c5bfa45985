// Stands in for the Tapjoy SDK's connection (TapjoyUnity.Tapjoy): connect once with the SDK key.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    /// <summary>
    /// SDK-wide state: every Tapjoy engine reads IsConnected and listens to OnConnectSuccess.
    /// Connect completes on the next frame.
    /// </summary>
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess = delegate { };

        public static bool IsConnected { get; private set; }

        private static bool s_Connecting;

        static Tapjoy()
        {
            AdsSdkClock.AppEnded += () =>
            {
                OnConnectSuccess = delegate { };
                IsConnected = false;
                s_Connecting = false;
            };
        }

        /// <summary>
        /// A second call while started or done is ignored.
        /// </summary>
        public static void Connect(string sdkKey)
        {
            if (IsConnected || s_Connecting)
            {
                Debug.Log("Tapjoy stand-in: already connected, " + sdkKey + " ignored");
                return;
            }
            s_Connecting = true;
            AdsSdkClock.Schedule(0f, () =>
            {
                s_Connecting = false;
                IsConnected = true;
                Debug.Log("Tapjoy stand-in: connected with key " + sdkKey);
                OnConnectSuccess();
            });
        }
    }
}
