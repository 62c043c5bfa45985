/*
 * Picks one ad bundle per install by weighted random choice and saves it, then sets up the ad
 * helper, ad networks and ad units for that bundle, with handlers that mostly log ad events. It
 * also turns game events, such as views opening and levels succeeding, into Google Analytics
 * screens and events, and decides between an interstitial and the rate-us popup. Unity calls Awake
 * before Start, so Instance is set before setup runs. Start does the one-time wiring and schedules
 * the first banner. Update counts down the reward cooldown that VideoShow checks, and OnDestroy
 * removes the static game-event subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Ads;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.External_Assets.Utils.time;
using Assets.Scripts.Core.EditorUtils.EditorAtributes;
using Assets.NordeDor.Unity.Framework.Ads;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using DG.Tweening;
using GoogleMobileAds.Api;
using Nordedor.Ads.Framework.Ads;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnalyticsManager : MonoBehaviour, IInspectable
{
    /// <summary>
    /// Assigned in Awake, so it points to whichever instance woke last.
    /// </summary>
    public static AnalyticsManager Instance = null;

    /// <summary>
    /// Static, so a request can be built without an instance. With DebugMode it adds test-device
    /// and targeting settings; otherwise it returns a plain built request.
    /// </summary>
    public static AdRequest CreateAdRequest()
    {
        if(DebugMode)
        {
            //TestDevice adRequest

            var builder = new AdRequest.Builder();

            builder.AddTestDevice("SIMULATOR");
            builder.AddTestDevice("TEST_DEVICE_ID");
            builder.AddKeyword("game");
            builder.SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(true)
                .AddExtra("color_bg", "9B30FF");

            return builder.Build();
        }
        
        //Prod mode
        
        return new AdRequest.Builder().Build();
    }
    
    /// <summary>
    /// Inspector-editable pair of a bundle id and its selection weight. Start turns each entry into
    /// a ProbabilityItem.
    /// </summary>
    [Serializable]
    private struct BundleData
    {
        public string id;
        public float probability;
    }

    [SerializeField]
    private List<BundleData> Bundles = new List<BundleData>();

    /// <summary>
    /// Null until Start runs. After that it holds the chosen bundle id, which is passed to
    /// Initialise, SetupAdNetworks and GetAdUnits.
    /// </summary>
    public string _Bundle = null;
    List<ProbabilityItem<string>> _bundles = new List<ProbabilityItem<string>>();

    /// <summary>
    /// Seconds to wait before retrying the banner after a unit reports it is overloaded.
    /// </summary>
    private const float BANNER_REQUEST_DELAY = 16f;
    /// <summary>
    /// Seconds during which further VideoShow calls are ignored.
    /// </summary>
    private const float REWARD_COOLDOWN = 2f;

    private IAdEngineFactory _adEngineFactory;
    /// <summary>
    /// Set to REWARD_COOLDOWN by VideoShow and counted down to zero by Update.
    /// </summary>
    private float _rewardTimer = 0f;
	private int _funnelCounter = 0;
    private int _bundleId;

	private static Boolean DebugMode = false;

    void Start()
    {
	    GoogleAnalyticsV4.instance.StartSession();

        string savedBundle = SpotIt.LoadAdBundleId();

        foreach (var data in Bundles)
        {
            _bundles.Add(new ProbabilityItem<string>()
            {
                Value = data.id,
                Probability = data.probability
            });
        }

        // A saved id is reused only while it is still configured. For example, if "B" was saved
        // and Bundles holds A and B, B is kept. If Bundles now holds only A and C, a new weighted
        // pick is made and saved.
        if (string.IsNullOrEmpty(savedBundle) || !_bundles.Exists(b => b.Value == savedBundle))
        {
            _Bundle = ProbabilityItemSelector.Select(_bundles.ToArray()).Value;
            SpotIt.SaveAdBundleId(_Bundle);
        }
        else
        {
            // Find matches on Value, so this yields the same string as savedBundle.
            _Bundle = _bundles.Find(b => b.Value == savedBundle).Value;
        }

        _adEngineFactory = new AdEngineFactory();

        // Without an AdsHelper all ad setup is skipped, but the game-event subscriptions below
        // still happen.
        if (AdsHelper.Instance != null)
        {
            Debug.Log("AdsTest: " + _Bundle);

            AdsHelper.Instance.Initialise(_Bundle);
            #region handlers

            AdsHelper.Instance.Banner.OnAdShown += OnAdShown;
            AdsHelper.Instance.Banner.OnAdLoaded += OnAdLoaded;
            AdsHelper.Instance.Banner.OnSizeChanged += BannerOnOnSizeChanged;
            AdsHelper.Instance.Banner.OnAdLoading += OnAdLoading;
            AdsHelper.Instance.Banner.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.Banner.OnUnitOverloaded += OnOverloaded;
            AdsHelper.Instance.Interstitial.OnAdShown += OnAdShown;
            AdsHelper.Instance.Interstitial.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.Interstitial.OnAdLoaded += OnAdLoaded;
            AdsHelper.Instance.Interstitial.OnAdLoading += OnAdLoading;
            AdsHelper.Instance.RewardedVideo.OnAdShown += OnAdShown;
            AdsHelper.Instance.RewardedVideo.OnAdLoaded += OnAdLoaded;
            AdsHelper.Instance.RewardedVideo.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.RewardedVideo.OnAdLoading += OnAdLoading;
            #endregion

            AdsHelper.Instance.SetFactory(_adEngineFactory);

            // Networks are set up with the same factory that SetupAdUnits then uses to create
            // units. The engine getters below read from that factory as well.
            AdsHelper.SetupAdNetworks(_adEngineFactory, AdsHelper.Instance._IdSettings, _Bundle);

            _adEngineFactory.GetTapjoy().OnEngineInitialised += HandleTapjoyConnectSuccess;
            _adEngineFactory.GetAdColony().OnEngineInitialised += AdsOnOnConfigurationCompleted;

            SetupAdUnits();
        }

        View.OnOpen += OnViewOpen;
        Level.OnSucceed += OnLevelSucceed;
        LevelScreen.OnRevealButtonClicked += OnRevealedButtonClicked;
	    
	    // The first banner show is scheduled 8 seconds after Start.
	    CallBackManager.Instance.AddCallBack(8.0f, () =>
	    {
		    BannerCascadeShow();
	    }, 1);
    }

    /// <summary>
    /// Creates one unit for each SpecificAdUnit configured for the chosen bundle, choosing the
    /// creator by Type. Any type other than the three listed is skipped.
    /// </summary>
    private void SetupAdUnits()
    {
        IEnumerable<SpecificAdUnit> adUnits = AdsHelper.Instance._IdSettings.GetAdUnits(_Bundle);
        foreach (SpecificAdUnit specificAdUnit in adUnits)
        {
            switch (specificAdUnit.Type)
            {
                case Assets.Ads.Models.Enums.AdType.Banner:
                    NewBannerAdUnit(specificAdUnit);
                    break;
                case Assets.Ads.Models.Enums.AdType.Interest:
                    NewInterestAdUnit(specificAdUnit);
                    break;
                case Assets.Ads.Models.Enums.AdType.RewardedVideo:
                    NewRewardVideoAdUnit(specificAdUnit);
                    break;
            }
        }
    }

    private void NewBannerAdUnit(SpecificAdUnit unit)
    {
        // CreateUnit may return null, in which case the unit is silently skipped. Every banner is
        // placed at the bottom.
        var adUnit = AdUnitFactory.CreateUnit<IBannerUnit>(unit, _adEngineFactory);
        if (adUnit != null)
        {
            adUnit.SetupUnit(new BannerAdUnitSetup()
                                     {
                                         AdUnitId = unit.UnitId,
                                         AdPosition = AdUnitPosition.Bottom,
                                         AdSize = GetBannerSize(unit)
                                     });
            SetHandlers(adUnit);
            adUnit.Load();
        }
    }

    private IInterstitialUnit NewInterestAdUnit(SpecificAdUnit unit)
    {
        var adUnit = AdUnitFactory.CreateUnit<IInterstitialUnit>(unit, _adEngineFactory);
        if (adUnit != null)
        {
            adUnit.SetupUnit(new InterestialAdUnitSetup()
                                     {
                                         AdUnitId = unit.UnitId
                                     });
            SetHandlers(adUnit);
            adUnit.Load();
        }
        return adUnit;
    }

    private IRewardedVideoUnit NewRewardVideoAdUnit(SpecificAdUnit unit)
    {
        var adUnit = AdUnitFactory.CreateUnit<IRewardedVideoUnit>(unit, _adEngineFactory);
        if (adUnit != null)
        {
            var setup = new RewardedVideoAdSetup()
                        {
                            AdUnitId = unit.UnitId
                        };
            adUnit.SetupUnit(setup);
            SetHandlers(adUnit);
            adUnit.Load();
            // Rewards go through OnAdRewarded with the unit as the sender, so OnAdRewarded can
            // read the unit's setup for its log line.
            adUnit.OnRewarded += (sender, args) => OnAdRewarded(adUnit, args);
        }
        return adUnit;
    }

    #region Setup Events Handlers

    /// <summary>
    /// Each lambda passes the captured adUnit instead of the raw sender. This lets the
    /// IAdUnit-typed handlers call GetUnitSetup, and lets OnAdLoaded and OnAdShown see an IAdUnit.
    /// </summary>
    private void SetHandlers(IAdUnit adUnit)
    {
        adUnit.OnAdLoaded += (sender, args) => OnAdLoaded(adUnit, args);
        adUnit.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(adUnit, args);
        adUnit.OnAdOpening += (sender, args) => OnAdOpening(adUnit, args);
        adUnit.OnAdClosed += (sender, args) => OnAdClosed(adUnit, args);
        adUnit.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(adUnit, args);


        adUnit.OnAdShown += (sender, args) => OnAdShown(adUnit, args);
        adUnit.OnAdLoading += (sender, args) => OnAdLoading(adUnit, args);
    }

    /// <summary>
    /// The match is ordinal and case-sensitive. "Top_Classic" gets the classic size, while
    /// "top_classic" or any other name gets the smart banner.
    /// </summary>
    private BannerAdSize GetBannerSize(SpecificAdUnit unit)
    {
        if (unit.UnitName.Contains("Classic"))
        {
            return BannerAdSize.CalsicBanner;
        }
        return BannerAdSize.SmartBanner;
    }
	public void OnOverloaded(System.Object sender, System.EventArgs e)
	{
		// The IsInvoking guard means repeated overload events inside the 16-second window schedule
		// only one retry.
		if (!IsInvoking("BannerCascadeShow")) {
			Invoke("BannerCascadeShow", BANNER_REQUEST_DELAY);
		}
		Debug.Log("AdsTest: OnUnitOverloaded");

    }

	#endregion

	#region ads events

	public void OnAdFailedToLoad(IAdUnit sender, AdFailedToLoadEventArgs args)
	{
		Debug.Log("AdsTest: OnAdFailedToLoad " + sender.GetUnitSetup() + " "+ args.Message);
	}

	public void OnAdShown(System.Object sender, AdUnitEventArguments args)
	{
		Debug.Log ("AdsTest: OnAdShown " + args._AdUnit);

    }

	public void OnShownRequest(System.Object sender, AdUnitEventArguments args)
	{
		if(args._AdUnit != null)
		{
			Debug.Log("AdsTest: Show request " + args._AdUnit + " | " + sender);
		}
		else
		{
			Debug.Log("AdsTest: Show request " + sender.GetType().Name + " | " + sender);
		}

	}

	public void OnAdLoading(System.Object sender, AdUnitEventArguments args)
	{
		Debug.Log("AdsTest: OnAdLoading " + args._AdUnit);
	}

	/// <summary>
	/// Resolves the unit from either an IAdUnit sender, as sent by the SetHandlers lambdas, or a
	/// SpecificAdUnit sender. The second check wins when it matches. For any other sender the
	/// as-cast gives null, GetUnitSetup throws NullReferenceException, the exception is caught, and
	/// nothing is logged.
	/// </summary>
	public void OnAdLoaded(System.Object sender, System.EventArgs args)
	{
		SpecificAdUnit unit = null;

		try
		{
			IAdUnit adUnit = sender as IAdUnit;
			unit = adUnit.GetUnitSetup();
		}
		catch(Exception)
		{
		}

		try
		{
			SpecificAdUnit specificAdUnit = sender as SpecificAdUnit;
			if (specificAdUnit != null)
				unit = specificAdUnit;
		}
		catch(Exception)
		{
		}

		if (unit != null)
		{
			Debug.Log("AdsTest: OnAdLoaded " + unit);
		}
	}

	/// <summary>
	/// Uses the same sender resolution as OnAdLoaded, then logs the reward type and amount.
	/// </summary>
	public void OnAdRewarded(System.Object sender, AdUnitRewardEventArguments args)
	{
		SpecificAdUnit unit = null;

		try
		{
			IAdUnit adUnit = sender as IAdUnit;
			unit = adUnit.GetUnitSetup();
		}
		catch(Exception)
		{
		}

		try
		{
			SpecificAdUnit specificAdUnit = sender as SpecificAdUnit;
			if (specificAdUnit != null)
				unit = specificAdUnit;
		}
		catch(Exception)
		{
		}

		if (unit != null)
		{
			Debug.Log("AdsTest: Ad rewarded " + unit + " Reward=" + args.Type + " , Amount=" + args.Amount);
        }
	}

	public void OnAdOpening(IAdUnit sender, EventArgs args)
	{
		Debug.Log("AdsTest: OnAdOpening " + sender.GetUnitSetup());
	}

	public void OnAdClosed(IAdUnit sender, EventArgs args)
	{
		Debug.Log("AdsTest: OnAdClosed " + sender.GetUnitSetup());
	}

	public void OnAdLeavingApplication(IAdUnit sender, EventArgs args)
	{
		Debug.Log("AdsTest: OnAdLeavingApplication " + sender.GetUnitSetup());

	}

	#endregion


	#region Banner_events

	/// <summary>
	/// The reported banner height becomes the bottom shift of the custom canvas scaler.
	/// </summary>
	private void BannerOnOnSizeChanged(System.Object sender,
	                                   ResetBannerShiftEventArguments resetBannerShiftEventArguments)
	{
		Debug.Log("AdsTest: Banner Size set " + resetBannerShiftEventArguments._Width + ", y: " +
		          resetBannerShiftEventArguments._Height);

		CanvasScalerCustom.Instance._ShiftYBottom = resetBannerShiftEventArguments._Height;
	}

	#endregion

	#region engines events

	private void AdsOnOnConfigurationCompleted(object sender, EventArgs eventArgs)
	{
		Debug.Log("AdsTest: AdColony Zone configured ");
	}

	private void HandleTapjoyConnectSuccess(object sender, EventArgs eventArgs)
	{
		Debug.Log("AdsTest: Tapjoy Connected");
	}

	public void BannerCascadeShow()
	{
		if (AdsHelper.Instance != null)
		{
			Debug.Log("AdsTest: Showing Banner Cascade");

			AdsHelper.Instance.Banner.ShowBanner();
		}
	}

	public void InterestCascadeShow(Assets.Ads.Models.Enums.InterestPosition interestPosition, View view)
	{
		// The interstitial path runs unless rate-us is both expired and progressed. Only when both
		// checks are true does the rate-us popup open instead. On the interstitial path, a missing
		// AdsHelper means nothing is shown.
		if (!SpotIt.IsRateUsExpired() || !SpotIt.IsRateUsProgressed())
		{
			if (AdsHelper.Instance != null)
			{
				Debug.Log("AdsTest: Showing Interest Cascade");
				AdsHelper.Instance.Interstitial.Show(interestPosition);
			}
		}
		else
		{
			view.Frontend.OpenView(typeof(RateUsPopup));
		}
	}

	public void RewVideoCascadeShow()
    {
        if (AdsHelper.Instance != null)
        {
            Debug.Log("AdsTest: Showing RewVideo Cascade");
            // VideoShow is the completion callback and receives whether the video was shown.
            AdsHelper.Instance.RewardedVideo.Show(VideoShow);
        }
    }

	/// <summary>
	/// Accepts at most one call per cooldown. An accepted call at t=0 sets the timer to 2 seconds.
	/// A call at t=1.5 sees about 0.5 remaining and returns, while a call at t=2.1 is accepted. An
	/// accepted call passes showed to UseFreeHint and logs a rewarded or skipped event with the
	/// level index.
	/// </summary>
	public void VideoShow(bool showed)
	{
        if (_rewardTimer > 0)
			return;

        _rewardTimer = REWARD_COOLDOWN;

        SpotIt.UseFreeHint(showed);
        LogEvent(showed ? "V2_Rewarded" : "V2_RewardSkipped", SpotIt.GetLevelIndex(LevelScreen.Instance.GetLevelID()).ToString(), string.Empty);
	}

	private void HandleReward(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId,
	                          int quantity)
	{
		Debug.Log("Tapjoy reward " + placement.GetName());
	}


	#endregion

    /// <summary>
    /// Runs before any Start, so other components can use Instance from their Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

	/// <summary>
	/// Static events hold delegates to this component, so the subscriptions added in Start are
	/// removed here. Otherwise the destroyed object would stay referenced and keep receiving calls.
	/// </summary>
	void OnDestroy()
	{
		if (GoogleAnalyticsV4.instance != null)
		{
			GoogleAnalyticsV4.instance.StopSession();
		}

		View.OnOpen -= OnViewOpen;
		Level.OnSucceed -= OnLevelSucceed;
		LevelScreen.OnRevealButtonClicked -= OnRevealedButtonClicked;
	}

    #region AdsControl

    /// <summary>
    /// With no AdsHelper this returns before any screen logging and before SpotIt.Save. Views other
    /// than the three handled below only trigger the save.
    /// </summary>
    private void OnViewOpen(View view)
    {
        if (AdsHelper.Instance == null)
        {
            return;
        }
		else if (view is SelectionScreen)
        {
            GoogleAnalyticsV4.instance.LogScreen("SelectionScreen");
			InterestCascadeShow(Assets.Ads.Models.Enums.InterestPosition.Basic, view);
        }
		else if(view is ExitPopup)
		{
			Debug.Log("EXIT EVENT");
			InterestCascadeShow(Assets.Ads.Models.Enums.InterestPosition.ExitGame, view);
		}
        else if (view is LevelScreen)
        {
            GoogleAnalyticsV4.instance.LogScreen("LevelScreen");

			// LevelSaveExists is checked before SaveLvl runs. The first visit to a level therefore
			// logs "V2_LvlStartedFirstTime", and later visits log "V2_LvlStarted".
			CallBackManager.Instance.AddCallBack(0.3f, () => 
			{
				var currentLevel = SpotIt.GetLevelIndex(LevelScreen.Instance.GetLevelID());
				LogEvent(SpotIt.LevelSaveExists(LevelScreen.Instance.GetLevelID()) ? "V2_LvlStarted" : "V2_LvlStartedFirstTime", currentLevel.ToString(), string.Empty);
				SpotIt.SaveLvl(LevelScreen.Instance.GetLevelID());
			}, 0);
		}

        SpotIt.Save();
    }

	/// <summary>
	/// starsGained is the number of stars earned since the level was started, so replays that earn
	/// nothing log no events. The funnel name pads the cumulative count to three digits: 2 stars
	/// with a cumulative count of 7 gives "testV4_2star_L_007".
	/// </summary>
	private void OnLevelSucceed(string ID, int starsGained)
    {
		if (starsGained > 0)
        {
			var index = SpotIt.GetLevelIndex(ID);
        	var level = SpotIt.GetLevel(index);
        	LogEvent("V2_LvlSuccess_" + level.Stars, index.ToString(), string.Empty);
			LogEvent(string.Format("testV4_{0}star_L_{1:000}", level.Stars, SpotIt.GetFunnelCumulative(level.Stars))
				, "empty", string.Empty);
		}
    }

	private void OnRevealedButtonClicked()
	{
	}

	/// <summary>
	/// Sends the event to Google Analytics with a numeric value of 0 and mirrors the same strings
	/// to Log.Debug.
	/// </summary>
	public static void LogEvent(string category, string subCategory = "", string value = "")
    {
        GoogleAnalyticsV4.instance.LogEvent(category, subCategory, value, 0L);

        Log.Debug(category, subCategory, value);
    }

    #endregion

    /// <summary>
    /// Shown as an inspector button. It clears every PlayerPrefs key, including anything SpotIt
    /// keeps there.
    /// </summary>
    [ShowAsButton]
    public void DeletePrefabs()
    {
        PlayerPrefs.DeleteAll();
    }

    void Update()
    {
        // Clamped so the timer stops at zero instead of going negative.
        _rewardTimer = Mathf.Max(0, _rewardTimer - Time.deltaTime);
    }
}
