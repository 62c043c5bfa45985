using Assets.Ads.Models;
using GoogleMobileAds.Api;

namespace Assets.NordeDor.Unity.Framework.Ads.Interfaces
{
    public interface IBannerUnit:IAdUnit, IAd
    {
        void SetupUnit(BannerAdUnitSetup setup);

        void Show();

        void Hide();

        BannerAdSize GetSize();
        
        /// <summary>
        /// Return used ad's height, unanitlised value - 1 
        /// </summary>
        float GetHeightInPixels();
        
        /// <summary>
        /// Return used ad's width, unanitlised value - 1 
        /// </summary>
        float GetWidthInPixels();

        /// <summary>
        /// The default false leaves the counter as is. Passing true asks for a reset along with the
        /// count.
        /// </summary>
        int FailsCount(bool resetCounter = false);
    }
}
