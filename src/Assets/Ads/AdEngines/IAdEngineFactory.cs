/*
 * Hands out ad engines: one typed getter per network, with AdMob split into banner, interstitial
 * and rewarded video engines, while GetEngine returns the base interface for an AdNetwork value.
 */
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.AdEngines
{
   public interface IAdEngineFactory
   {
       IAppLovinAdEngine GetAppLovin();

       IAdColonyAdEngine GetAdColony();

       IUnityAdEngine GetUnity();

       IAdMobBannerAdEngine GetAdMobBanner();

       IAdMobInterestAdEngine GetAdMobInterest();

       IAdMobRewardedVideoAdEngine GetAdMobRewardedVideo();

       ITapjoyAdEngine GetTapjoy();

       IAdEngine GetEngine(AdNetwork network);
   }
}
