// Stands in for the AppLovin SDK's Unity plug-in: one interstitial and one rewarded ("incentivised")
// interstitial shared by the whole app, with its events delivered as event names.
using System;
using UnityEngine;

/// <summary>
/// SDK-wide state. Init, preloads and their events complete on the next frame; a shown ad closes by
/// itself after AdsSdkClock.AdOpenSeconds, a rewarded one approving its reward just before, or
/// at once when skipped, unrewarded.
/// Event names: SDK_INITIALIZED, LOADED_INTERSTITIAL, HIDDEN_INTERSTITIAL, LOADED_REWARDED,
/// REWARD_APPROVED, HIDDEN_REWARDED.
/// </summary>
public static class AppLovin
{
    public static event Action<string> OnEvent = delegate { };

    public static bool IsInitialized { get; private set; }

    private static bool s_Initializing;
    private static bool s_InterstitialLoaded;
    private static bool s_RewardedLoaded;

    static AppLovin()
    {
        AdsSdkClock.AppEnded += () =>
        {
            OnEvent = delegate { };
            IsInitialized = false;
            s_Initializing = false;
            s_InterstitialLoaded = false;
            s_RewardedLoaded = false;
        };
    }

    /// <summary>
    /// A second call while started or done is ignored.
    /// </summary>
    public static void InitializeSdk(string sdkKey)
    {
        if (IsInitialized || s_Initializing)
        {
            Debug.Log("AppLovin stand-in: already initialised, " + sdkKey + " ignored");
            return;
        }
        s_Initializing = true;
        AdsSdkClock.Schedule(0f, () =>
        {
            s_Initializing = false;
            IsInitialized = true;
            Debug.Log("AppLovin stand-in: initialised with key " + sdkKey);
            OnEvent("SDK_INITIALIZED");
        });
    }

    public static void PreloadInterstitial()
    {
        AdsSdkClock.Schedule(0f, () =>
        {
            s_InterstitialLoaded = true;
            Debug.Log("AppLovin stand-in: interstitial loaded");
            OnEvent("LOADED_INTERSTITIAL");
        });
    }

    public static bool HasPreloadedInterstitial()
    {
        return s_InterstitialLoaded;
    }

    public static void ShowInterstitial()
    {
        if (!s_InterstitialLoaded)
        {
            Debug.Log("AppLovin stand-in: no interstitial loaded, nothing shown");
            return;
        }
        s_InterstitialLoaded = false;
        Debug.Log("AppLovin stand-in: interstitial opened");
        AdsSdkClock.OpenAd("AppLovin interstitial", watched =>
        {
            Debug.Log("AppLovin stand-in: interstitial closed");
            OnEvent("HIDDEN_INTERSTITIAL");
        });
    }

    public static void LoadRewardedInterstitial()
    {
        AdsSdkClock.Schedule(0f, () =>
        {
            s_RewardedLoaded = true;
            Debug.Log("AppLovin stand-in: rewarded video loaded");
            OnEvent("LOADED_REWARDED");
        });
    }

    public static bool IsIncentInterstitialReady()
    {
        return s_RewardedLoaded;
    }

    public static void ShowRewardedInterstitial()
    {
        if (!s_RewardedLoaded)
        {
            Debug.Log("AppLovin stand-in: no rewarded video loaded, nothing shown");
            return;
        }
        s_RewardedLoaded = false;
        Debug.Log("AppLovin stand-in: rewarded video opened");
        AdsSdkClock.OpenAd("AppLovin rewarded video", watched =>
        {
            if (watched)
            {
                Debug.Log("AppLovin stand-in: rewarded video reward approved");
                OnEvent("REWARD_APPROVED");
            }
            Debug.Log("AppLovin stand-in: rewarded video closed");
            OnEvent("HIDDEN_REWARDED");
        });
    }
}
