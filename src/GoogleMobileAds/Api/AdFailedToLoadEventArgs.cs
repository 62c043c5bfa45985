using System;

namespace GoogleMobileAds.Api
{
    // Defines the event arguments used with the OnAdFailedToLoad event handler.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
