/*
 * Tapjoy content engine: after Setup, Init takes a placement name, RequestContent loads content,
 * IsContentReady tells when ShowContent can run, and the events report loading, failure, opening,
 * closing and rewards.
 */
using System;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Assets.Ads.AdEngines
{
    public interface ITapjoyAdEngine : IAdEngine
    {
        void Setup(TapjoyBundleSettings settings);
        void Init(string placement);
        bool IsContentReady();
        void ShowContent();
        void RequestContent();

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<AdRewardEventParams> OnAdRewarded;
    }
}
