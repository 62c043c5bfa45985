// One test a game job, on the scene the player builds, driven as a user types.
using UnityEngine;
using Xunit;
using static Tests.Launch;

namespace Tests
{
    public class GameJobTests
    {
        /// <summary>
        /// Builds one LevelsData entry in the loose JSON the launch accepts; Level(1, 5) gives the
        /// second id in Player.Scenes.LevelIds with progress 5.
        /// </summary>
        internal static string Level(int index, int progress)
        {
            return "{ID:'" + Player.Scenes.LevelIds[index] + "',progress:" + progress + "}";
        }

        [Fact]
        public void LaunchListsLevelsWithSavedStarsFrameAndTotal()
        {
            // Progress 12 reaches all three star thresholds, giving level 0 three stars and the
            // golden frame; progress 5 gives level 1 one star.
            using var app = new Launch("game", "{Version:'1.0',LevelsData:[" + Level(0, 12) + "," + Level(1, 5) + "]}");
            Assert.True(Shown("LevelBotton-0/GoldenFrame") && Shown("LevelBotton-0/Stars/Star3"));
            Assert.True(Shown("LevelBotton-1/Stars/Star1"));
            // A level with saved progress shows its stars instead of the Play button.
            Assert.False(Shown("LevelBotton-1/Stars/Star2") || Shown("LevelBotton-1/GoldenFrame") || Shown("LevelBotton-1/Play"));
            // Level 2 has no saved entry, so it still offers Play.
            Assert.True(Shown("LevelBotton-2/Play"));
            // The total adds up the saved stars: 3 plus 1 gives 4.
            Assert.Contains("Stars \"4\"", app.Show());
            // The launch starts a running rate-us timer and saves it.
            Assert.NotNull(Saved["TimeVO"]["_RunningTimer"]["rateUs"]);
        }

        [Fact]
        public void PreviewOpensItsLevel()
        {
            using var app = new Launch("game");
            // Button indexes start at zero, so LevelBotton-1 opens Level2 and its pictures.
            app.Do("click LevelBotton-1");
            Assert.Contains("LeftPicture <level2-left>", app.Show());
            Assert.True(Shown("Level2/Pair12/DiferenceImageRight"));
            Assert.False(Shown("Level1"));
        }

        [Fact]
        public void FindRevealsPairOnceFillsBarEarnsStarAndSaves()
        {
            using var app = new Launch("game");
            app.Open(0);
            // Both halves of Pair1 are tapped, yet the pair is revealed once, with a single right
            // circle.
            app.Do("click Pair1/DiferenceImageLeft", "click Pair1/DiferenceImageRight");
            Assert.Equal(1, Count(app.Show(), "DifferenceCircleRight <circle"));
            // One find fills 0.07 because the first third of the bar spreads over five finds, and
            // 0.333 / 5 rounds to 0.07.
            Assert.Contains("Fill fill=0.07", app.Show());
            // Progress is saved only in star steps, so it stays 0 until the first star.
            Assert.Equal(0, (int)Saved["LevelsData"][0]["progress"]);
            // These finds bring the level to five, the first threshold: the bar reaches a third, a
            // star flies and progress 5 is saved.
            app.Find(4, 2);
            Assert.Contains("Fill fill=0.33", app.Show());
            Assert.Contains("FlyingStar(Clone)", app.Show());
            Assert.Equal(5, (int)Saved["LevelsData"][0]["progress"]);
        }

        [Fact]
        public void MissMarksBothPicturesSoundsWrongShakesAndBlocksTaps()
        {
            using var app = new Launch("game");
            app.Open(0);
            // A tap off every difference is a miss, which plays the wrong sound and puts a miss
            // mark on each picture.
            Assert.Contains("[sound] wrong", app.Do("click LeftPicture"));
            Assert.Equal(2, Count(app.Show(), "MissClick(Clone)"));
            // The tap right after a miss is blocked, so even a real difference shows no circle.
            app.Do("click Pair1/DiferenceImageLeft");
            Assert.DoesNotContain("DifferenceCircleLeft", app.Show());
            Assert.DoesNotContain("at (0.0, 50.0, 0.0)", app.Show());
        }

        [Fact]
        public void HintHighlightsFirstUnfoundPairUntilFound()
        {
            using var app = new Launch("game");
            app.Open(0);
            // A fresh save starts with three hints.
            Assert.Contains("Count \"3\"", app.Show());
            app.Find(1);
            app.Do("click HintButton");
            Assert.Contains("Count \"2\"", app.Show());
            // The hint marks the first unfound pair on both pictures, hence two highlights.
            Assert.Equal(2, Count(app.Show(), "Highlight(Clone)"));
            app.Find(1, 3);
            // Finding a different pair leaves the highlight in place; only finding the highlighted
            // pair clears it.
            Assert.Equal(2, Count(app.Show(), "Highlight(Clone)"));
            app.Find(1, 2);
            Assert.DoesNotContain("Highlight(Clone)", app.Show());
        }

        [Fact]
        public void NoHintsLeftOfflineDialogThenWatchedVideoRefillsThree()
        {
            // With no hints the badge is hidden, and pressing the button asks for a rewarded video
            // instead.
            using var app = new Launch("game", "{Version:'1.0',Hints:0}");
            app.Open(0);
            Assert.False(Shown("HintButton/Badge"));
            // Reachability is set offline before the press so that the no-connection dialog
            // appears.
            EngineHost.Reachability = NetworkReachability.NotReachable;
            Assert.Contains("Google Analytics stand-in: event V2_RewardRequest / 0", app.Do("click HintButton"));
            Assert.Contains("No internet connection", app.Show());
            // After OK and the wait, the video counts as watched, giving three hints that are also
            // saved.
            Assert.Contains("event V2_Rewarded / 0", app.Do("click OK", "wait 3.5"));
            Assert.Contains("Count \"3\"", app.Show());
            Assert.Contains("+3 hints!", app.Show());
            Assert.Equal(3, (int)Saved["Hints"]);
        }

        [Fact]
        public void ThreeStarsFinishPanelThenNextAnimatesStarsIn()
        {
            using var app = new Launch("game");
            app.Open(0);
            // Twelve finds complete the level and open the finish panel.
            app.Find(12);
            Assert.True(Shown("FinishedPanel/Next"));
            // The panel lights its three stars one after another within four seconds, with one
            // success sound each.
            Assert.Equal(3, Count(app.Do("wait 4"), "[sound] success"));
            Assert.True(Shown("FinishedPanel/Star3/Lit"));
            Assert.Contains("Total \"3/9\"", app.Show());
            // Next goes back to level selection, whose star counter starts at 0 and counts up to 3
            // during the wait, ending with the last star's shine and the golden frame.
            app.Do("click Next");
            Assert.False(Shown("LevelScreen"));
            Assert.Contains("Stars \"0\"", app.Show());
            app.Do("wait 4");
            Assert.Contains("Stars \"3\"", app.Show());
            Assert.True(Shown("LevelBotton-0/Stars/Star3/Shine") && Shown("LevelBotton-0/GoldenFrame"));
        }

        [Fact]
        public void SoundSwitchIsKeptAcrossLaunches()
        {
            using var app = new Launch("game");
            app.Open(0);
            app.Do("click SoundButton");
            Assert.True(Shown("SoundButton/SoundOff") && !Shown("SoundButton/SoundOn"));
            // Restart relaunches on the same save, so the sound setting carries over and the later
            // miss plays no sound.
            app.Restart();
            Assert.DoesNotContain("[sound]", app.Open(0) + app.Do("click LeftPicture"));
            Assert.True(Shown("SoundButton/SoundOff"));
        }

        [Fact]
        public void BackKeyLevelToSelectionToExitPopupWhoseYesQuits()
        {
            using var app = new Launch("game");
            app.Open(0);
            // Back leaves a level for selection, then from selection opens the exit popup, then on
            // the popup closes it; one more back reopens it so that Yes can quit.
            app.Do("back");
            Assert.False(Shown("LevelScreen"));
            app.Do("back");
            Assert.Contains("Exit the game?", app.Show());
            app.Do("back");
            Assert.False(Shown("ExitPopup"));
            Assert.Contains("[device] application quit", app.Do("back", "click Yes"));
        }

        [Fact]
        public void RateUsReplacesInterstitialAndRateOpensStore()
        {
            // With Rated 1 and an expired rate-us timer in the save, finishing the level makes
            // Next show the rate popup instead of the interstitial.
            using var app = new Launch("game", "{Version:'1.0',Rated:1,TimeVO:{_ExpiredTimer:{rateUs:{}}}}");
            app.Open(0);
            app.Find(12);
            Assert.DoesNotContain("Showing Interest Cascade", app.Do("click Next"));
            Assert.Contains("Enjoying the game? Rate us!", app.Show());
            Assert.Contains("[device] opens market://details?id=com.example.spotit", app.Do("click Rate"));
            Assert.False(Shown("RateUsPopup"));
            // Rating stores int.MaxValue in Rated, well past the count of two at which popups
            // stop.
            Assert.Equal(int.MaxValue, (int)Saved["Rated"]);
        }

        [Fact]
        public void KeptBundleBannerLiftsUiInterstitialOnReturnThenGated()
        {
            // Seeding and reading one value shows which bundle the first random draw would not
            // pick; reseeding makes the launch draw that same value, so any use of the kept bundle
            // must come from the save.
            Random.InitState(1);
            string kept = Random.value > 0.5f ? "bundleA" : "bundleB"; // not the one a new pick takes
            Random.InitState(1);
            using var app = new Launch("game", "{Version:'1.0',AdBundle:'" + kept + "'}");
            Assert.Contains("AdsTest: " + kept, app.Log);
            Assert.Contains("banner admobbanner-" + kept + " shown", app.Do("wait 1"));
            // The shown banner lifts the canvas by 50 units.
            Assert.StartsWith("Canvas (1280.0, 620.0) at (0.0, 50.0", app.Show());
            app.Open(0);
            app.Do("back");
            // Returning from the first level visit shows an interstitial, which has to be skipped.
            Assert.Contains("[button] Skip ad", app.Show());
            app.Do("click Skip ad", "wait 1");
            app.Open(0);
            app.Do("back");
            // A second return right after that is gated, so no interstitial appears.
            Assert.DoesNotContain("Skip ad", app.Show());
        }

        [Fact]
        public void ScreensStartsSuccessFunnelAndBoosterGoToAnalytics()
        {
            using var app = new Launch("game");
            // The logs of opening, finding five, using a hint, going back and reopening are joined
            // so that every event can be checked in one place.
            string log = app.Open(0) + app.Find(5) + app.Do("click HintButton", "back") + app.Open(0);
            foreach (var hit in new[] { "screen LevelScreen", "event V2_LvlStartedFirstTime / 0", "event V2_LvlSuccess_1 / 0",
                "event testV4_1star_L_001 / empty", "event V2_Booster / 0", "screen SelectionScreen", "event V3_Funnel_1 / 1", "event V2_LvlStarted / 0" })
                Assert.Contains("Google Analytics stand-in: " + hit, log);
            Assert.Contains("V2_LvlSuccess_1 0", log);
        }

        [Fact]
        public void ProgressSurvivesRestartAndOldSaveIsMigrated()
        {
            using (var app = new Launch("game"))
            {
                app.Open(0);
                app.Find(5);
                app.Restart();
                // Restart keeps the save, so progress 5 still shows exactly one star.
                Assert.True(Shown("LevelBotton-0/Stars/Star1") && !Shown("LevelBotton-0/Stars/Star2"));
            }
            // A save with only the old FinishedLevels list is migrated at launch: its finished
            // level shows one star on the second button, while level 0 keeps Play.
            using (new Launch("game", "{FinishedLevels:['76c29150-51e6-4e2b-b0a0-4ae965daa13f']}"))
                Assert.True(Shown("LevelBotton-1/Stars/Star1") && Shown("LevelBotton-0/Play"));
        }

        [Fact]
        public void DeletePrefabsClearsSavedData()
        {
            using var app = new Launch("game", "{Version:'1.0',LevelsData:[" + Level(0, 12) + "]}");
            // DeletePrefabs removes the saved data key, so after a restart level 0 is back to
            // Play.
            AnalyticsManager.Instance.DeletePrefabs();
            Assert.False(PlayerPrefs.HasKey("Save"));
            app.Restart();
            Assert.True(Shown("LevelBotton-0/Play"));
        }
    }
}
