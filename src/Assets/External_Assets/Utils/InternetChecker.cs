/*
 * Polls Unity's reachability flag. Update counts m_NextCheck down by frame time and calls
 * CheckConnection when it reaches zero; that call resets the countdown and dispatches only when
 * the value flips. This reports whether the device has a network, not whether a connection was
 * tested.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.External_Assets.Utils
{
    /// <summary>
    /// Keeps whether the device can reach the internet, read again every few seconds and on
    /// CheckConnection; SignalStatusChanged carries each change.
    /// </summary>
    public class InternetChecker : MonoBehaviour
    {
        private const float CHECK_INTERVAL = 3.0f;

        public static InternetChecker Instance;

        public Signal<bool> SignalStatusChanged = new Signal<bool>();

        public bool IsInternetAvailable { get; private set; }

        /// <summary>
        /// Starts at zero, so the first Update checks at once. At 60 fps a check then runs about
        /// every 180 frames.
        /// </summary>
        private float m_NextCheck;

        void Awake()
        {
            Instance = this;
            // Set here without a dispatch, so listeners hear only later changes.
            IsInternetAvailable = Application.internetReachability != NetworkReachability.NotReachable;
        }

        void Update()
        {
            m_NextCheck -= Time.deltaTime;
            if (m_NextCheck <= 0)
                CheckConnection();
        }

        public void CheckConnection()
        {
            m_NextCheck = CHECK_INTERVAL;

            bool available = Application.internetReachability != NetworkReachability.NotReachable;
            if (available != IsInternetAvailable)
            {
                IsInternetAvailable = available;
                SignalStatusChanged.Dispatch(available);
            }
        }
    }
}
