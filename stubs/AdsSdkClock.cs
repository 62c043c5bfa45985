// Stands in for the ad SDKs' native side, which answers on later frames: one hidden clock object that
// the ad SDK stand-ins (Google Mobile Ads, AdColony, AppLovin, Tapjoy, Unity Ads) queue their
// callbacks on, run by game time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs queued actions from its Update once their game time has come, never in the frame that
/// queued them. Created on first use and kept across scenes, so it is destroyed only when the app
/// ends (the player's quit or a new launch); made again on the next use after that.
/// </summary>
public class AdsSdkClock : MonoBehaviour
{
    private class Entry
    {
        public float QueuedAt;
        public float DueAt;
        public Action Action;
    }

    /// <summary>
    /// How long a shown full-screen ad stays open before it closes by itself.
    /// </summary>
    public const float AdOpenSeconds = 3f;

    /// <summary>
    /// Raised when the clock is destroyed: the SDK stand-ins then drop their state and listeners,
    /// as a new app process starts without them.
    /// </summary>
    public static event Action AppEnded = delegate { };

    private static AdsSdkClock s_Instance;

    private readonly List<Entry> m_Queue = new List<Entry>();

    /// <summary>
    /// Full-screen ads on the device's screen, each with its title and what its closing does.
    /// </summary>
    private readonly List<KeyValuePair<string, Action<bool>>> m_OpenAds = new List<KeyValuePair<string, Action<bool>>>();

    /// <summary>
    /// A delay of 0 runs the action on the next frame.
    /// </summary>
    public static void Schedule(float delay, Action action)
    {
        if (s_Instance == null)
        {
            var clock = new GameObject("AdsSdkClock");
            DontDestroyOnLoad(clock);
            s_Instance = clock.AddComponent<AdsSdkClock>();
        }
        s_Instance.m_Queue.Add(new Entry { QueuedAt = Time.time, DueAt = Time.time + delay, Action = action });
    }

    /// <summary>
    /// Puts a full-screen ad on the screen. It closes by itself after AdOpenSeconds, watched
    /// (closed gets true), or at once, skipped (false), when its "Skip ad" button is pressed.
    /// </summary>
    public static void OpenAd(string title, Action<bool> closed)
    {
        var ad = new KeyValuePair<string, Action<bool>>(title, closed);
        Schedule(AdOpenSeconds, () => s_Instance.Close(ad, true));
        s_Instance.m_OpenAds.Add(ad);
    }

    private void Close(KeyValuePair<string, Action<bool>> ad, bool watched)
    {
        if (m_OpenAds.Remove(ad))
            ad.Value(watched);
    }

    private void OnGUI()
    {
        foreach (var ad in m_OpenAds.ToArray())
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), ad.Key);
            if (GUI.Button(new Rect(Screen.width - 220, 20, 200, 80), "Skip ad"))
                Close(ad, false);
        }
    }

    private void Update()
    {
        float now = Time.time;
        Predicate<Entry> isDue = x => now > x.QueuedAt && now >= x.DueAt;
        var due = m_Queue.FindAll(isDue);
        m_Queue.RemoveAll(isDue);
        foreach (var entry in due.OrderBy(x => x.DueAt))
        {
            entry.Action();
        }
    }

    private void OnDestroy()
    {
        AppEnded();
    }
}
