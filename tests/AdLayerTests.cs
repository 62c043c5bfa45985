/*
 * Tests the ad layer with xUnit: cascades of rewarded video, interstitial and banner units, a
 * single AdMob interstitial unit, and AdsHelper wired to the real engine factory. Each test first
 * calls NewScene, which loads an empty scene and clears SanceInTime. Most tests then build units
 * against a FakeFactory, whose engines count Loads and Shows and are driven by hand through
 * Loaded, Init, Load and Close. Game time passes only through EngineHost.Run, and that is how
 * placement gaps and delayed shows are reached. The asserts check which unit of a cascade shows,
 * how often each unit loads and shows, and which events and callbacks are raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads;
using Assets.Ads.AdEngines;
using Assets.Ads.AdUnits.Admob;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Nordedor.Ads.Framework.Ads;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AdLayerTests
    {
        /// <summary>
        /// Called at the top of every test, so that no test sees scene objects or SanceInTime
        /// entries left by an earlier one, and each test gets a factory of its own.
        /// </summary>
        static FakeFactory NewScene()
        {
            EngineHost.LoadScene(() => { });
            SanceInTime.Clear();
            return new FakeFactory();
        }

        /// <summary>
        /// Uses the real AdEngineFactory and the settings from Scenes.AdSettings instead of the
        /// fake. The cascade lists AdMobVideo ahead of UnityVideo, so AdMobVideo is the unit that
        /// OnAdShown is expected to report.
        /// </summary>
        [Fact]
        public void AdsHelperVideoCascadeShowsTheFirstUnitOfItsOrderOnceItsNetworkIsUp()
        {
            NewScene();
            var helper = new GameObject("AdsHelper").AddComponent<AdsHelper>();
            helper._IdSettings = Scenes.AdSettings();
            helper._Cascades = new AdUnitCascades { AdCascades = new List<AdsCascadeSettings> { new AdsCascadeSettings { RewardedVideoCasade = { "AdMobVideo", "UnityVideo" } } } };
            helper.Initialise("bundleA");
            AdsHelper.SetupAdNetworks(new AdEngineFactory(), helper._IdSettings, "bundleA");
            // One second of game time passes between network setup and the show, and 3.5 more
            // after it. Show returns true at once, but OnAdShown and the watched callback are only
            // checked after that later run.
            EngineHost.Run(1);
            string shown = null;
            bool? watched = null;
            helper.RewardedVideo.OnAdShown += (s, e) => shown = e._AdUnit.UnitName;

            Assert.True(helper.RewardedVideo.Show(w => watched = w));
            EngineHost.Run(3.5f);
            Assert.Equal("AdMobVideo", shown);
            Assert.True(watched);
        }

        /// <summary>
        /// With Ready false the engine has not come up, so both Load calls must leave its count at
        /// 0. Init must then give exactly one load, not one for each earlier call.
        /// </summary>
        [Fact]
        public void UnitLoadWaitsForItsEngineAndLoadsOnceWhenItIsReady()
        {
            var factory = NewScene();
            factory.Ready = false;
            var unit = new AdMobInterestialAdUnit(FakeFactory.Units(AdType.Interest, 1)[0], factory);
            unit.SetupUnit(new InterestialAdUnitSetup { AdUnitId = "id0" });
            unit.Load();
            unit.Load();
            Assert.Equal(0, factory.Engines[0].Loads);

            factory.Engines[0].Init();
            Assert.Equal(1, factory.Engines[0].Loads);
        }

        /// <summary>
        /// Runs once with interstitials and once with rewarded video against the same cascade. The
        /// expected counts tie id0, id1 and id2 to A, B and C. C comes first but is not loaded,
        /// Nope matches no unit and is passed over, and B is loaded and shows. A is loaded too but
        /// is never reached, so the shows come out as 0, 1 and 0.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CascadeShowsTheFirstReadyUnitInCascadeOrderSkippingUnknownNames(bool video)
        {
            var factory = NewScene();
            var cascade = new List<string> { "C", "Nope", "B", "A" };
            bool? watched = null;
            Func<bool> show;
            if (video)
            {
                var rewarded = new CascadeRewardedVideo(FakeFactory.Units(AdType.RewardedVideo, 3), cascade, factory);
                show = () => rewarded.Show(w => watched = w);
            }
            else
            {
                var interstitial = new CascadeInterestial(FakeFactory.Units(AdType.Interest, 3), cascade, factory, null);
                show = () => interstitial.Show(InterestPosition.Basic);
            }
            Assert.Equal(3, factory.Engines.Count);
            Func<string, FakeEngine> unit = id => factory.Engines.Find(x => x.Id == id);
            unit("id0").Loaded = unit("id1").Loaded = true;

            Assert.True(show());
            Assert.Equal(new[] { 0, 1, 0 }, new[] { "id0", "id1", "id2" }.Select(id => unit(id).Shows));
            // The unit that was passed over for being empty ends up with two loads.
            Assert.Equal(2, unit("id2").Loads);
            if (video)
            {
                // Closing the engine that showed, with true, must reach the Show callback as
                // watched.
                unit("id1").Close(true);
                Assert.True(watched);
            }
        }

        /// <summary>
        /// A cascade naming an AdColony interstitial is expected to make the CascadeInterestial
        /// constructor throw a TypeInitializationException.
        /// </summary>
        [Fact]
        public void CascadeEntryWithoutAUnitClassStopsTheBuild()
        {
            var factory = NewScene();
            var units = new List<SpecificAdUnit> { new SpecificAdUnit { Network = AdNetwork.AdColony, Type = AdType.Interest, UnitName = "A" } };
            Assert.Throws<TypeInitializationException>(() => new CascadeInterestial(units, new List<string> { "A" }, factory, null));
        }

        /// <summary>
        /// The gap function gives 10 s for ExitGame and 70 s for every other placement. At t=0 the
        /// first Basic show fails because nothing is loaded, yet the next one succeeds at once. A
        /// third Basic show at t=0 is refused, and OnShowRequest from this ad fires once over the
        /// three calls. At t=10 Basic is still refused (10 &lt; 70), but ExitGame passes. At t=80
        /// AdsDisabled refuses Basic, and once the flag is cleared Basic shows, for three shows in
        /// all.
        /// </summary>
        [Fact]
        public void InterstitialShowsOncePerPlacementGapAndAFailedPassKeepsTheGapOpen()
        {
            var factory = NewScene();
            var ad = new CascadeInterestial(FakeFactory.Units(AdType.Interest, 1), new List<string> { "A" }, factory,
                p => p == InterestPosition.ExitGame ? 10f : 70f);
            int requests = 0;
            ad.OnShowRequest += (s, e) => { if (s == ad) requests++; };

            Assert.False(ad.Show(InterestPosition.Basic));
            factory.Engines[0].Loaded = true;
            Assert.True(ad.Show(InterestPosition.Basic));
            Assert.False(ad.Show(InterestPosition.Basic));
            Assert.Equal(1, requests);

            EngineHost.Run(10);
            Assert.False(ad.Show(InterestPosition.Basic));
            Assert.True(ad.Show(InterestPosition.ExitGame));
            EngineHost.Run(70);
            // The try/finally puts the static AdsDisabled flag back, so it cannot carry into later
            // tests.
            Ad.AdsDisabled = true;
            try { Assert.False(ad.Show(InterestPosition.Basic)); }
            finally { Ad.AdsDisabled = false; }
            Assert.True(ad.Show(InterestPosition.Basic));
            Assert.Equal(3, factory.Engines[0].Shows);
        }

        /// <summary>
        /// The failed first show leaves 2 loads, and each of the two closes adds one, 4 in all.
        /// Close(true) gives a result of true and one OnRewarded; Close(false) gives false and no
        /// reward.
        /// </summary>
        [Fact]
        public void RewardedVideoReportsWhetherEachShowWasRewardedAndReloadsOnClose()
        {
            var factory = NewScene();
            var video = new CascadeRewardedVideo(FakeFactory.Units(AdType.RewardedVideo, 1), new List<string> { "A" }, factory);
            var engine = factory.Engines[0];
            var results = new List<bool>();
            int rewards = 0;
            video.OnRewarded += (s, e) => rewards++;

            Assert.False(video.Show(results.Add));
            Assert.Equal(2, engine.Loads);
            engine.Loaded = true;
            Assert.True(video.Show(results.Add));
            engine.Close(true);
            engine.Loaded = true;
            Assert.True(video.Show(results.Add));
            engine.Close(false);

            Assert.Equal(new[] { true, false }, results);
            Assert.Equal(1, rewards);
            Assert.Equal(4, engine.Loads);
        }

        /// <summary>
        /// The failed show while empty leaves one load. After the loaded show, closing without a
        /// reward brings the count to two.
        /// </summary>
        [Fact]
        public void InterstitialUnitReloadsWhenClosedEmptyOrAskedWhileEmpty()
        {
            var factory = NewScene();
            var unit = new AdMobInterestialAdUnit(FakeFactory.Units(AdType.Interest, 1)[0], factory);
            unit.SetupUnit(new InterestialAdUnitSetup { AdUnitId = "id0" });
            var engine = factory.Engines[0];

            Assert.False(unit.Show());
            Assert.Equal(1, engine.Loads);
            engine.Loaded = true;
            Assert.True(unit.Show());
            engine.Close(false);
            Assert.Equal(2, engine.Loads);
        }

        /// <summary>
        /// A's successful load shows A once and reports a height of 100, and B's failure leaves A's
        /// shows unchanged. A then fails, succeeds and fails with no overload. The next failure
        /// raises OnUnitOverloaded, sets the height to 0 and hides A, and a further failure raises
        /// no second event.
        /// </summary>
        [Fact]
        public void BannerCountsItsUnitsFailuresUntilOverloadedAndIgnoresOtherUnits()
        {
            var factory = NewScene();
            var banner = new CascadeBanner(FakeFactory.Units(AdType.Banner, 2), new List<string> { "A", "B" }, factory, 2);
            var a = factory.Engines[0];
            var b = factory.Engines[1];
            int overloads = 0;
            float height = -1;
            banner.OnUnitOverloaded += (s, e) => overloads++;
            banner.OnSizeChanged += (s, e) => height = e._Height;

            a.Load(true);
            Assert.Equal(1, a.Shows);
            Assert.Equal(100, height);
            b.Load(false);
            Assert.Equal(1, a.Shows);

            a.Load(false);
            a.Load(true);
            a.Load(false);
            Assert.Equal(0, overloads);
            a.Load(false);
            Assert.Equal(1, overloads);
            Assert.Equal(0, height);
            Assert.True(a.Hidden);
            a.Load(false);
            Assert.Equal(1, overloads);
        }
    }
}
