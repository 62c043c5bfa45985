using System;

namespace GoogleMobileAds.Api
{
    // Defines the event arguments of a granted reward, raised by the AdMob rewarded, AppLovin and
    // Tapjoy engines.
    public class AdRewardEventParams : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }
}
