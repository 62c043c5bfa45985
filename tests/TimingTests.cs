using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Assets.External_Assets.Utils.time;
using Assets.External_Assets.Utils.time.timeManager;
using Assets.External_Assets.Utils.time.timeoutManager;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using W = Assets.External_Assets.Utils.time.TimingWrapper;

namespace Tests
{
    public class TimingTests
    {
        [Fact]
        public void CallBackManagerRunsACallbackAfterItsDelayAndRepeatsIt()
        {
            EngineHost.LoadScene(() => { });
            var manager = new GameObject("CallBacks").AddComponent<CallBackManager>();
            var times = new List<float>();
            manager.AddCallBack(1f, () => times.Add(Time.time), 2);
            EngineHost.Run(5);

            Assert.Equal(3, times.Count);
            for (int i = 0; i < 3; i++) Assert.InRange(times[i], i + 1f, i + 1.1f);
        }

        [Fact]
        public void TimeoutEngineRunsDueCallbacksInTimeOrderAndNeverRemovedOnes()
        {
            EngineHost.LoadScene(() => { });
            var engine = new TimeoutEngine();
            var log = new List<string>();
            Action removed = () => log.Add("removed");
            engine.Add(2f, () => log.Add("b"));
            engine.Add(1f, () => log.Add("a"));
            engine.Add(1.5f, removed);
            engine.Remove(removed);

            EngineHost.Run(0.5f);
            engine.Update();
            Assert.Empty(log);
            EngineHost.Run(2f);
            engine.Update();
            Assert.Equal(new[] { "a", "b" }, log);

            TimeoutElement later = engine.Add(5f, () => log.Add("later"));
            TimeoutElement repeating = engine.Add(1f, () => log.Add("repeat"), 5);
            engine.Add(0.5f, () => engine.Remove(later));
            EngineHost.Run(1.1f);
            engine.Update();
            engine.Remove(repeating);
            EngineHost.Run(6f);
            engine.Update();
            engine.Update();
            Assert.Equal(new[] { "a", "b", "repeat" }, log);
        }

        [Fact]
        public void TimersExpireOnTheWallClockAndAreKeptInTheSavedVO()
        {
            EngineHost.LoadScene(() => { });
            var vo = new TimeManagerVO();
            TimeManager.Init(vo);
            TimeManager.Instance.CreateTimer("long", 3600);
            TimeManager.Instance.CreateTimer("short", 0.05f);
            Thread.Sleep(100);

            TimeManager.Init(JsonConvert.DeserializeObject<TimeManagerVO>(JsonConvert.SerializeObject(vo)));
            var viewType = typeof(TimeManager).Assembly.GetType("Assets.External_Assets.Utils.time.timeManager.TimerManazerView");
            var view = new GameObject("TimerView").AddComponent(viewType);
            EngineHost.Step();
            Func<string, int> shown = field => ((IList)viewType.GetField(field).GetValue(view)).Count;
            Assert.True(TimeManager.Instance.IsExist("long"));
            Assert.False(TimeManager.Instance.IsExpired("long"));
            Assert.True(TimeManager.Instance.IsExpired("short"));
            Assert.Equal(1, shown("ExpiredItems"));

            TimeManager.Instance.CreateTimer("short", 3600);
            Assert.False(TimeManager.Instance.IsExpired("short"));
            Assert.Equal(2, shown("RunningItems"));
            Assert.False(TimeManager.Instance.IsExist("other"));
        }

        [Theory]
        [InlineData(0f)]
        [InlineData(1f)]
        public void TimingWrapperPlaysItsCurveOnceThenSignalsCompletionOnce(float sequenceDelay)
        {
            var timing = new W { _AnimationType = W.ANIMATION_TYPE.LINEAR, _Repeats = 1, _TimesSequenceDelay = sequenceDelay };
            int completed = 0;
            timing.COMPLETED_ANIMATION.AddListener(() => completed++);
            timing.OnEnable();
            var values = new List<float>();
            for (int i = 0; i < 8; i++) values.Add(timing.Update(0.25f));

            Assert.Equal(new[] { 0.25f, 0.5f, 0.75f, 1f, 1f, 1f, 1f, 1f }, values);
            Assert.Equal(1, completed);
        }

        [Theory]
        [InlineData(W.ANIMATION_TYPE.SIN, 0.25f, 1f)]
        [InlineData(W.ANIMATION_TYPE.HALF_SIN, 0.5f, 1f)]
        [InlineData(W.ANIMATION_TYPE.QUATER_SIN, 1f, 1f)]
        [InlineData(W.ANIMATION_TYPE.COS, 0.5f, 0f)]
        [InlineData(W.ANIMATION_TYPE.LINEAR, 0.3f, 0.3f)]
        [InlineData(W.ANIMATION_TYPE.DIGITAL, 0.75f, 0f)]
        public void EachCurveTypeShapesTheProgress(W.ANIMATION_TYPE type, float t, float expected)
        {
            Assert.Equal(expected, W.GetOverrideTime(t, type), 3);
        }

        [Fact]
        public void CustomCurveReplacesTheCurveType()
        {
            var timing = new W { _CustomAnimation = true, _CustomCurve = AnimationCurve.Linear(0, 1, 1, 0), _Repeats = 1 };
            timing.OnEnable();
            Assert.Equal(0.75f, timing.Update(0.25f), 3);
        }

        [Theory]
        [InlineData(W.START_TIME.START)]
        [InlineData(W.START_TIME.START_ONCE)]
        [InlineData(W.START_TIME.RANDOM)]
        [InlineData(W.START_TIME.RANDOM_ONCE)]
        public void StartTypeDecidesWhereAnEnableStartsTheCurve(W.START_TIME start)
        {
            var timing = new W { _AnimationType = W.ANIMATION_TYPE.LINEAR, _Duration = 4, _StartType = start };
            UnityEngine.Random.InitState(7);
            float random = UnityEngine.Random.value;
            UnityEngine.Random.InitState(7);
            timing.OnEnable();
            timing.Update(1f);
            UnityEngine.Random.InitState(7);
            timing.OnEnable();
            float t = timing.Update(1f);

            bool once = start == W.START_TIME.START_ONCE || start == W.START_TIME.RANDOM_ONCE;
            float expected = (start >= W.START_TIME.RANDOM ? random : 0f) + (once ? 0.5f : 0.25f);
            Assert.Equal(expected, t, 3);
        }

        [Theory]
        [InlineData(2, 0f, 0f, 7)]
        [InlineData(1, 1f, 0f, 5)]
        [InlineData(2, 0f, 1f, 9)]
        [InlineData(0, 0f, 0f, 1)]
        [InlineData(-1, 0f, 0f, -1)]
        public void ProgressCompletesAfterItsRunsAndDelays(int times, float firstDelay, float delay, int updates)
        {
            var progress = new ProgressT();
            progress.SetSettings(times, firstDelay, delay);
            int n = 0;
            bool restarted = false;
            progress._callBackCurrentTimeCompleted = () => restarted = true;
            while (!progress.IsCompleted() && n < 100)
            {
                progress.Update(0.5f, 0.5f);
                n++;
            }
            Assert.Equal(updates, progress.IsCompleted() ? n : -1);
            Assert.Equal(times < 0 || times > 1, restarted);
        }

        [Fact]
        public void SequenceWaitsItsDelayBetweenPlaysWithoutTheFirstDelay()
        {
            var sequence = new ProgressTWithSequence();
            sequence.SetSettings(1, 0f, 1f, -1, 1f);
            var values = new List<string>();
            for (int i = 0; i < 14; i++)
            {
                float t = sequence.Update(0.5f, 0.5f);
                values.Add(t + (sequence.WaitingForSequenceDalay() ? "w" : ""));
            }
            Assert.Equal("0w 0.5w 1w 1w 1w 1w 0w 0.5w 1w 1w 1w 1w 0w 0.5w", string.Join(" ", values));
            Assert.False(sequence.IsCompleted());
        }
    }
}
