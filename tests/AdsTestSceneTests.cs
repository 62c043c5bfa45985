// The ads test scene's jobs, on the scene the player builds.
using Xunit;
using static Tests.Launch;

namespace Tests
{
    public class AdsTestSceneTests
    {
        [Fact]
        public void EachUnitHasAButtonShowingItsOwnUnitWithLoggedEvents()
        {
            // Each launch opens the ads test scene anew and is disposed when the test ends.
            using var app = new Launch("adstest");
            // One second is enough for the AdMob interstitial to report that it has loaded.
            Assert.Contains("AdsTest: OnAdLoaded Name: AdMobInterest", app.Do("wait 1"));
            Assert.True(Shown("BannerUnits/AdMobBanner") && Shown("InterestUnits/TapjoyInterest") && Shown("RewardedVideoUnits/AppLovinVideo"));
            // A unit's button logs that unit's name, network, type, bundleA id and readiness, then
            // shows that unit's own ad.
            Assert.Contains("AdsTest: Name: AppLovinInterest, Network: AppLovin, Type: Interest, UnitId:applovininterest-bundleA Ready True", app.Do("click AppLovinInterest"));
            Assert.Contains("[box] AppLovin interstitial", app.Show());
            // The waits let the Unity video load and then play to the end, which rewards.
            Assert.Contains("AdsTest: Ad rewarded Name: UnityVideo", app.Do("wait 4", "click UnityVideo", "wait 4"));
            Assert.Contains("Message \"Video showed rewarded True\"", app.Show());
            // Skipping a video ends it without a reward.
            app.Do("click AppLovinVideo", "click Skip ad");
            Assert.Contains("Message \"Video showed rewarded False\"", app.Show());
        }

        [Fact]
        public void CascadeButtonsRunTheHelperCascadesAndWriteTheVideoResult()
        {
            using var app = new Launch("adstest");
            app.Do("wait 1");
            // Each cascade button shows an ad of its type using the bundleA unit ids.
            Assert.Contains("banner admobbanner-bundleA shown", app.Do("click BannerCascade"));
            Assert.Contains("AdMob stand-in: interstitial admobinterest-bundleA opened", app.Do("click InterestCascade"));
            app.Do("click Skip ad");
            Assert.Contains("rewarded video admobvideo-bundleA opened", app.Do("click RewVideoCascade"));
            app.Do("click Skip ad");
            Assert.Contains("Message \"Video showed rewarded False\"", app.Show());
        }
    }
}
