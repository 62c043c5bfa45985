/*
 * Common contract for ad objects: standard lifecycle events from loading to leaving the
 * application, plus OnAdLoading, OnAdShown and OnShowRequest, which carry AdUnitEventArguments,
 * and an IsReady check. TestingScene's show-request handler allows that argument's unit to be
 * null.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IAd
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        event EventHandler<AdUnitEventArguments> OnAdLoading;
        
        event EventHandler<AdUnitEventArguments> OnAdShown;

        event EventHandler<AdUnitEventArguments> OnShowRequest;
        
        bool IsReady();
    }
}
