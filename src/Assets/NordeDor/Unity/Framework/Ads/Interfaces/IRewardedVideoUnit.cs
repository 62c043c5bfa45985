/*
 * Single rewarded video unit configured with SetupUnit and shown with a bool callback; OnRewarded
 * carries AdUnitRewardEventArguments with reward type and amount.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IRewardedVideoUnit:IAdUnit, IAd
    {
        void SetupUnit(RewardedVideoAdSetup setup);

        bool Show(Action<bool> callback);

        string GetUnitId();

        event EventHandler<Assets.Ads.Models.AdUnitRewardEventArguments> OnRewarded;
    }
}
