/*
 * Banner-level ad with show and hide, raising OnSizeChanged with width and height when the banner
 * size changes, and OnUnitOverloaded.
 */
using System;
using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IBanner:IAd
    {
        void ShowBanner();


        void HideBanner();


        event EventHandler<ResetBannerShiftEventArguments> OnSizeChanged; 

        event EventHandler OnUnitOverloaded;
    }
}
