// The rules the game jobs rest on: star thresholds and the bar, hints, save migration, the rate-us
// timer and the tap cooldown, driven through the player's game scene.
using Assets.External_Assets.Utils.time.timeManager;
using Xunit;
using static Tests.Launch;

namespace Tests
{
    public class GameRuleTests
    {
        const string L0 = "{ID:'" + Level0 + "',progress:";

        /// <summary>Stars come at 5, 9 and 12 finds counted over the level's saved progress (a visit
        /// counts its finds from zero); each star segment fills a third of the bar.</summary>
        [Theory]
        [InlineData(0, 4, 0, "0.26")]
        [InlineData(0, 5, 1, "0.33")]
        [InlineData(5, 8, 1, "0.58")]
        [InlineData(5, 9, 2, "0.66")]
        [InlineData(9, 11, 2, "0.88")]
        public void Stars_ThresholdsOverSavedProgressAndBarFill(int saved, int finds, int stars, string fill)
        {
            using var app = new Launch("game", "{Version:'1.0',LevelsData:[" + L0 + saved + "}]}");
            app.Open(0);
            app.Find(finds);
            Assert.Contains("Fill fill=" + fill, app.Show());
            Assert.Equal(SpotIt.GetLevel(0).StarsToRevealed(stars), (int)Saved["LevelsData"][0]["progress"]);
            app.Do("back", "wait 3");
            Assert.Contains("Stars \"" + stars + "\"", app.Show());
            for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, Shown("LevelBotton-0/Stars/Star" + i));
        }

        /// <summary>An overloaded banner is shown again by one retry 16 s later, however often the
        /// overload is reported meanwhile (after the two start-up shows at 8 and 16 s).</summary>
        [Fact]
        public void BannerRetry_OverloadSchedulesOneShowSixteenSecondsLater()
        {
            using var app = new Launch("game");
            app.Do("wait 17");
            AnalyticsManager.Instance.OnOverloaded(null, System.EventArgs.Empty);
            AnalyticsManager.Instance.OnOverloaded(null, System.EventArgs.Empty);
            Assert.DoesNotContain("Showing Banner Cascade", app.Do("wait 15.9"));
            Assert.Equal(1, Count(app.Do("wait 0.2"), "Showing Banner Cascade"));
        }

        [Fact]
        public void Hints_LastOneHidesBadgeThenButtonAsksVideoAndSkippedGivesNothing()
        {
            using var app = new Launch("game", "{Version:'1.0',Hints:1}");
            app.Open(0);
            app.Do("click HintButton");
            Assert.False(Shown("HintButton/Badge"));
            Assert.Contains("Showing RewVideo Cascade", app.Do("click HintButton"));
            Assert.Equal(2, Count(app.Show(), "Highlight(Clone)"));
            Assert.DoesNotContain("No internet connection", app.Show());
            Assert.Contains("event V2_RewardSkipped / 0", app.Do("click Skip ad", "wait 1"));
            Assert.False(Shown("HintButton/Badge") || Shown("HintsPopup"));
            Assert.Equal(0, (int)Saved["Hints"]);
        }

        /// <summary>A save without Version has progress 9 or more raised to 12 and 8 to 9; finished
        /// levels map to new IDs, unknown ones are dropped; the save then gets the version.</summary>
        [Theory]
        [InlineData("LevelsData:[" + L0 + "9}]", 12, 3)]
        [InlineData("LevelsData:[" + L0 + "8}]", 9, 2)]
        [InlineData("LevelsData:[" + L0 + "7}]", 7, 1)]
        [InlineData("Version:'0.9',LevelsData:[" + L0 + "8}]", 8, 1)]
        [InlineData("FinishedLevels:['nope']", 0, 0)]
        public void Migration_OldSaveProgressRemappedOnce(string save, int progress, int stars)
        {
            using var app = new Launch("game", "{" + save + "}");
            Assert.Equal(progress, (int?)Saved["LevelsData"].First?["progress"] ?? 0);
            Assert.Empty(Saved["FinishedLevels"]);
            Assert.Equal("1.0", (string)Saved["Version"]);
            for (int i = 1; i <= 3; i++) Assert.Equal(i <= stars, Shown("LevelBotton-0/Stars/Star" + i));
        }

        /// <summary>The popup needs the timer run out (a launch restarts it while nothing is rated),
        /// 3 successes this session and fewer than 2 popups counted; else the interstitial shows.</summary>
        [Theory]
        [InlineData(0, 12)]
        [InlineData(1, 9)]
        [InlineData(2, 12)]
        public void RateUs_WithoutExpiryProgressOrPopupsLeftTheInterstitialShows(int rated, int finds)
        {
            using var app = new Launch("game", "{Version:'1.0',Rated:" + rated + ",TimeVO:{_ExpiredTimer:{rateUs:{}}}}");
            app.Open(0);
            app.Find(finds);
            Assert.Contains("Showing Interest Cascade", app.Do("back"));
            Assert.False(Shown("RateUsPopup"));
        }

        /// <summary>"Later" counts the popup: the next waits 5 min + 12 h, none after two. Back puts
        /// it off 5 min + 1 min a delay, uncounted.</summary>
        [Theory]
        [InlineData(0, "click Later", 1, 43500)]
        [InlineData(0, "back", 0, 360)]
        [InlineData(1, "click Later", 2, 0)]
        public void RateUs_AnswerCountsPopupAndSetsNextWait(int rated, string answer, int ratedAfter, int wait)
        {
            using var app = new Launch("game", "{Version:'1.0',Rated:" + rated + ",TimeVO:{}}");
            TimeManager.Instance.CreateTimer("rateUs", -1);
            app.Open(0);
            app.Find(12);
            app.Do("back");
            Assert.True(Shown("RateUsPopup"));
            app.Do(answer);
            Assert.False(Shown("RateUsPopup"));
            Assert.Equal(ratedAfter, (int)Saved["Rated"]);
            Assert.Equal(wait, (int?)Saved["TimeVO"]["_RunningTimer"]["rateUs"]?["_Duration"] ?? 0);
        }

        /// <summary>A tap in the cooldown is refused and counts as a miss, adding to the cooldown;
        /// once it runs out a tap finds again.</summary>
        [Fact]
        public void TapCooldown_RefusedTapCountsAsMissUntilItRunsOut()
        {
            using var app = new Launch("game");
            app.Open(0);
            app.Do("click LeftPicture", "wait 0.3", "click Pair1/DiferenceImageLeft", "wait 0.5", "click Pair1/DiferenceImageLeft");
            Assert.DoesNotContain("DifferenceCircleLeft", app.Show());
            app.Do("wait 1", "click Pair1/DiferenceImageLeft");
            Assert.Contains("DifferenceCircleLeft", app.Show());
        }
    }
}
