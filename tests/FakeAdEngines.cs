// A fake AdMob engine (banner, interstitial and rewarded video in one) that the tests drive by hand,
// and a factory that hands out a new one per unit, kept in creation order.
using System;
using System.Collections.Generic;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;
using GoogleMobileAds.Api;

namespace Tests
{
    /// <summary>
    /// One fake serves as banner, interstitial and rewarded video engine, so each AdMob getter of
    /// the factory can return it, and tests read its public fields to see what the code under test
    /// called.
    /// </summary>
    public class FakeEngine : IAdMobBannerAdEngine, IAdMobInterestAdEngine, IAdMobRewardedVideoAdEngine
    {
        /// <summary>
        /// Ready answers Initialised, Loaded answers IsLoaded, and Hidden is set by Hide and
        /// cleared by Show.
        /// </summary>
        public bool Ready = true, Loaded, Hidden;
        /// <summary>
        /// Loads counts calls to either LoadAd overload; Shows counts calls to Show.
        /// </summary>
        public int Loads, Shows;
        /// <summary>
        /// Id holds the last unit id passed to Setup(string), SetupAd or the two-argument LoadAd.
        /// </summary>
        public string Id;

        /// <summary>
        /// Each event starts with an empty handler, so the raising methods below need no null check
        /// when nothing subscribes.
        /// </summary>
        public event EventHandler<EventArgs> OnEngineInitialised = delegate { };
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { }, OnAdOpening = delegate { }, OnAdClosed = delegate { }, OnAdLeavingApplication = delegate { };
        public event EventHandler<AdRewardEventParams> OnAdRewarded = delegate { };

        public bool Initialised() { return Ready; }
        public bool IsLoaded() { return Loaded; }
        public void LoadAd(AdRequest request) { Loads++; }
        public void LoadAd(AdRequest request, string adUnit) { Loads++; Id = adUnit; }
        public void Show() { Shows++; Hidden = false; }
        public void Hide() { Hidden = true; }
        public float GetHeight() { return 100; }
        public float GetWidth() { return 320; }
        public void Setup(AdNetworkBundleSettings settings) { }
        public void Setup(AdMobBundleSettings settings) { }
        public void Setup(string adUnitId) { Id = adUnitId; }
        public void Setup() { }
        public void SetupAd(string adUnitId, AdSize adSize, AdPosition position) { Id = adUnitId; }
        public void Destroy() { }

        /// <summary>
        /// Ready is set before the event fires, so a handler that checks Initialised sees true.
        /// </summary>
        public void Init() { Ready = true; OnEngineInitialised(this, EventArgs.Empty); }

        /// <summary>
        /// Loaded follows ok, and exactly one of the loaded or failed events fires.
        /// </summary>
        public void Load(bool ok)
        {
            Loaded = ok;
            if (ok) OnAdLoaded(this, EventArgs.Empty);
            else OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
        }

        public void Close(bool rewarded)
        {
            // The reward, always of amount 1, is raised before Loaded is cleared and the closed
            // event fires, so close handlers see the reward already given.
            if (rewarded) OnAdRewarded(this, new AdRewardEventParams { Amount = 1 });
            Loaded = false;
            OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class FakeFactory : IAdEngineFactory
    {
        /// <summary>
        /// Engines keeps every engine in creation order, so index n is the n-th engine requested,
        /// across all getters.
        /// </summary>
        public readonly List<FakeEngine> Engines = new List<FakeEngine>();
        /// <summary>
        /// Ready is copied into each engine when it is made, so changing it later affects only
        /// engines made afterwards.
        /// </summary>
        public bool Ready = true;

        FakeEngine New()
        {
            var engine = new FakeEngine { Ready = Ready };
            Engines.Add(engine);
            return engine;
        }

        public IAdMobBannerAdEngine GetAdMobBanner() { return New(); }
        public IAdMobInterestAdEngine GetAdMobInterest() { return New(); }
        public IAdMobRewardedVideoAdEngine GetAdMobRewardedVideo() { return New(); }
        /// <summary>
        /// Only AdMob engines are faked: the other network getters return null, while GetEngine
        /// returns a new fake whatever network is asked for.
        /// </summary>
        public IAppLovinAdEngine GetAppLovin() { return null; }
        public IAdColonyAdEngine GetAdColony() { return null; }
        public IUnityAdEngine GetUnity() { return null; }
        public ITapjoyAdEngine GetTapjoy() { return null; }
        public IAdEngine GetEngine(AdNetwork network) { return New(); }

        /// <summary>AdMob units of the type, named A, B, C, ...</summary>
        public static List<SpecificAdUnit> Units(AdType type, int count)
        {
            var units = new List<SpecificAdUnit>();
            // Names count up from A by character code and ids from id0, so count 3 gives A/id0,
            // B/id1 and C/id2, and count 0 gives an empty list.
            for (int i = 0; i < count; i++)
                units.Add(new SpecificAdUnit { Network = AdNetwork.AdMob, Type = type, UnitName = ((char)('A' + i)).ToString(), UnitId = "id" + i });
            return units;
        }
    }
}
