// Stands in for Google Mobile Ads' CustomNativeEventArgs, the payload type that
// GoogleMobileAds.Common.IAdLoaderClient names for a loaded custom native ad.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Nothing in the game loads native ads, so the stand-in carries no ad.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
