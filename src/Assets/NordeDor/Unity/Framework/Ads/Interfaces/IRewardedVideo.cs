/*
 * Rewarded video whose Show takes a bool callback; rewards also arrive through OnRewarded.
 */
using System;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IRewardedVideo:IAd
    {
        bool Show(Action<bool> callback);
        
        event EventHandler<Assets.Ads.Models.AdUnitRewardEventArguments> OnRewarded;
    }
}
