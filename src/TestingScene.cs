/*
 * Test scene that wires the ads framework to UI buttons. On Start it builds an engine factory,
 * hands it to the AdsHelper singleton, and subscribes to the helper's banner, interstitial and
 * rewarded video objects. It then sets up the networks for the bundle and creates one button per
 * configured ad unit. Each unit is set up, given logging handlers and loaded before its button
 * appears, and a click logs readiness and shows that unit. Three public methods show through the
 * helper's objects instead of a single unit, and results go to the log or the message text.
 */
using System;
using System.Collections;
using System.Linq;
using Assets.Ads;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using TapjoyUnity;
using Nordedor.Ads.Framework.Ads;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestingScene : MonoBehaviour
{
    /// <summary>
    /// Parents for the generated buttons, one per ad format.
    /// </summary>
    [SerializeField]
    public Transform _BannerUnitsPlaceolder;
    [SerializeField]
    public Transform _InterestUnitsPlaceolder;
    [SerializeField]
    public Transform _RewardedVideoUnitsPlaceolder;
    /// <summary>
    /// Shows banner size changes, cleared after three seconds, and rewarded video results, which
    /// stay until overwritten.
    /// </summary>
    [SerializeField]
    public Text _MesageHolder;
    /// <summary>
    /// Button prefab cloned for each created ad unit; its child Text gets the unit name.
    /// </summary>
    [SerializeField]
    public Button _AdButtonPrefab;
    /// <summary>
    /// Bundle key selecting which ad units and network ids are used; Start overwrites it with the
    /// helper's bundle.
    /// </summary>
    [SerializeField]
    public string _Bundle;
    
    /// <summary>
    /// Factory passed to the helper, to network setup and to every unit created here.
    /// </summary>
    private IAdEngineFactory _adEngineFactory;

    void Start ()
    {
        _adEngineFactory = new AdEngineFactory();
        // Without an AdsHelper instance nothing is subscribed, set up or created.
        if (AdsHelper.Instance != null)
        {
            Debug.Log("AdsTest: " + AdsHelper.Instance._Bundle);
            // The helper's bundle replaces the inspector value so the scene reads the same ad
            // units the helper was configured with.
            _Bundle = AdsHelper.Instance._Bundle;
            AdsHelper.Instance.SetFactory(_adEngineFactory);
            AdsHelper.Instance.Banner.OnSizeChanged += BannerOnOnSizeChanged;
            AdsHelper.Instance.Banner.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.Interstitial.OnShowRequest += OnShownRequest;
            AdsHelper.Instance.RewardedVideo.OnShowRequest += OnShownRequest;
            AdsHelper.SetupAdNetworks(_adEngineFactory, AdsHelper.Instance._IdSettings, _Bundle);
            _adEngineFactory.GetTapjoy().OnEngineInitialised += HandleTapjoyConnectSuccess;
            _adEngineFactory.GetAdColony().OnEngineInitialised += AdsOnOnConfigurationCompleted;
            // Units are created last, after the networks for the bundle are set up.
            SetupAdUnits();
        }
    }

    /// <summary>
    /// Creates one unit and button per ad unit configured for the bundle; a unit whose AdType has
    /// no case in the switch is skipped.
    /// </summary>
    void SetupAdUnits()
    {
        foreach (SpecificAdUnit unit in AdsHelper.Instance._IdSettings.GetAdUnits(_Bundle))
        {
            switch (unit.Type)
            {
                case AdType.Banner:
                    NewBannerAdUnit(unit); 
                    break;
                case AdType.Interest:
                    NewInterestAdUnit(unit);
                    break;
                case AdType.RewardedVideo:
                    NewRewardVideoAdUnit(unit);
                    break;
            }
        }
    }


    /// <summary>
    /// Units the factory cannot create come back null and get no button. A created banner is placed
    /// at the bottom, with its size chosen by GetBannerSize.
    /// </summary>
    private void NewBannerAdUnit (SpecificAdUnit unit)
    {
        IBannerUnit unitToAdd = AdUnitFactory.CreateUnit<IBannerUnit>(unit, _adEngineFactory);
        if (unitToAdd != null)
        {
            {
                unitToAdd.SetupUnit(new BannerAdUnitSetup() { AdUnitId = unit.UnitId, AdPosition = AdUnitPosition.Bottom, AdSize = GetBannerSize(unit) });
                // Handlers are attached before Load so events raised while loading are logged.
                SetHandlers(unitToAdd);
                unitToAdd.Load();
                Button button = Instantiate(_AdButtonPrefab, _BannerUnitsPlaceolder);
                // Scale is reset to one after parenting, so the parent's transform does not change
                // the button size.
                button.transform.localScale = Vector3.one;
                button.transform.GetComponentInChildren<Text>().text = unitToAdd.GetUnitSetup().UnitName;
                // The lambda captures this unitToAdd, so each button shows its own unit; readiness
                // is only logged, and Show runs either way.
                button.onClick.AddListener(() =>
                    {
                        Debug.Log("AdsTest: " + unitToAdd.GetUnitSetup().ToString() + " Ready " + unitToAdd.IsReady());
                        unitToAdd.Show();
                    }
                );
            }
        }
    }
    
    /// <summary>
    /// Same steps as the banner, with no position or size. The label uses the configured unit name,
    /// and a click logs the bool Show returns. Returns the unit, or null when the factory cannot
    /// create it.
    /// </summary>
    private IInterstitialUnit NewInterestAdUnit(SpecificAdUnit unit)
    {
        IInterstitialUnit unitToAdd = AdUnitFactory.CreateUnit<IInterstitialUnit>(unit, _adEngineFactory);
        if (unitToAdd != null)
        {
            {
                unitToAdd.SetupUnit(new InterestialAdUnitSetup() {  AdUnitId = unit.UnitId});
                SetHandlers(unitToAdd);
                unitToAdd.Load();
                Button button = Instantiate(_AdButtonPrefab, _InterestUnitsPlaceolder);
                button.transform.localScale = Vector3.one;
                button.transform.GetComponentInChildren<Text>().text = unit.UnitName;
                button.onClick.AddListener(() =>
                                           {
                                               Debug.Log("AdsTest: " + unitToAdd.GetUnitSetup().ToString() + " Ready " + unitToAdd.IsReady());
                                               var shoved = unitToAdd.Show();
                                               Debug.Log("AdsTest: " + unitToAdd.GetUnitSetup().ToString() + " Shoved " + shoved);
                                           }
                );
            }
        }
        return unitToAdd;
    }

    /// <summary>
    /// Same steps again, and the unit's rewards are also forwarded to the log. Returns the unit, or
    /// null.
    /// </summary>
    private IRewardedVideoUnit NewRewardVideoAdUnit(SpecificAdUnit unit)
    {
        IRewardedVideoUnit unitToAdd = AdUnitFactory.CreateUnit<IRewardedVideoUnit>(unit, _adEngineFactory);
        if (unitToAdd != null)
        {
            unitToAdd.SetupUnit(new RewardedVideoAdSetup() {  AdUnitId = unit.UnitId});
            SetHandlers(unitToAdd);
            unitToAdd.Load();
            Button button = Instantiate(_AdButtonPrefab, _RewardedVideoUnitsPlaceolder);
            button.transform.localScale = Vector3.one;
            button.transform.GetComponentInChildren<Text>().text = unit.UnitName;
            // The unit itself is passed as sender, so OnAdRewarded can read its setup from the
            // IAdUnit.
            unitToAdd.OnRewarded += ((sender, args) => OnAdRewarded(unitToAdd, args));
            button.onClick.AddListener(() =>
                                       {
                                           Debug.Log("AdsTest: " + unitToAdd.GetUnitSetup().ToString() + " Ready " + unitToAdd.IsReady());
                                           // VideoShow receives the callback's bool and writes it
                                           // to the message text.
                                           var shoved = unitToAdd.Show(VideoShow);
                                           Debug.Log("AdsTest: " + unitToAdd.GetUnitSetup().ToString() + " shoved " + shoved );
                                       }
            );
        }
        return unitToAdd;
    }

    /// <summary>
    /// Show callback for rewarded videos; no clearing is scheduled, so the text stays until
    /// replaced.
    /// </summary>
    void VideoShow(bool showed)
    {
        _MesageHolder.text = "Video showed rewarded " + showed;
    }

    /// <summary>
    /// Coroutine that empties the message after time seconds; the banner size handler starts it
    /// with 3.
    /// </summary>
    private IEnumerator ClearMessage(float time)
    {
        yield return new WaitForSeconds(time);
        _MesageHolder.text = string.Empty;
    }
    /// <summary>
    /// Each event is wrapped so the handler receives the unit itself as sender, whatever the unit
    /// passes, and can call GetUnitSetup on it.
    /// </summary>
    private void SetHandlers(IAdUnit adUnit)
    {
        adUnit.OnAdLoaded += ((sender, args) => OnAdLoaded(adUnit, args));
        adUnit.OnAdFailedToLoad += ((sender, args) => OnAdFailedToLoad(adUnit, args));
        adUnit.OnAdOpening += ((sender, args) => OnAdOpening(adUnit, args));
        adUnit.OnAdClosed += ((sender, args) => OnAdClosed(adUnit, args));
        adUnit.OnAdLeavingApplication += ((sender, args) => OnAdLeavingApplication(adUnit, args));
        adUnit.OnAdShown += ((sender, args) => OnAdShown(adUnit, args));
        adUnit.OnAdLoading += ((sender, args) => OnAdLoading(adUnit, args));
    }

    /// <summary>
    /// Size comes from the unit name, using a case-sensitive Contains: a name containing Classic
    /// gives CalsicBanner, while any other name, including one with lowercase classic, gives
    /// SmartBanner.
    /// </summary>
    private BannerAdSize GetBannerSize(SpecificAdUnit unit)
    {
        if (unit.UnitName.Contains("Classic"))
        {
            return BannerAdSize.CalsicBanner;
        }
        else
        {
            return BannerAdSize.SmartBanner;
        }
    }
    
    public void OnAdFailedToLoad(IAdUnit sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("AdsTest: OnAdFailedToLoad " + sender.GetUnitSetup().ToString() + " " + args.Message);
    }

    public void OnAdShown(object sender, AdUnitEventArguments args)
    {
        Debug.Log("AdsTest: OnAdShown " + args._AdUnit.ToString() );
    }

    /// <summary>
    /// A show request may carry no unit, for example from the helper's cascade objects; the
    /// sender's type name is logged then.
    /// </summary>
    public void OnShownRequest(object sender, AdUnitEventArguments args)
    {
        if (args._AdUnit != null)
        {
            Debug.Log("AdsTest: Show request " + args._AdUnit.ToString());
        }
        else
        {
            Debug.Log("AdsTest: Show request " + sender.GetType().Name);
        }
    }

    public void OnAdLoading(object sender, AdUnitEventArguments args)
    {
        Debug.Log("AdsTest: OnAdLoading " + args._AdUnit.ToString());
    }
    
    /// <summary>
    /// Resolves the unit setup from a sender that is either an IAdUnit or a SpecificAdUnit, and the
    /// latter wins when both match. If the sender is neither, the null cast throws in the first
    /// try, which is swallowed, and nothing is logged.
    /// </summary>
    public void OnAdLoaded(object sender, EventArgs args)
    {
        SpecificAdUnit unit = null;
        try
        {
            IAdUnit adUnit = sender as IAdUnit;
            unit = adUnit.GetUnitSetup();
        }
        catch (Exception e)
        {
        }

        try
        {
            SpecificAdUnit specificAdUnit = sender as SpecificAdUnit;
            if (specificAdUnit != null)
            {
                unit = specificAdUnit;
            }
        }
        catch (Exception e)
        {
        }
        if (unit != null)
        {
            Debug.Log("AdsTest: OnAdLoaded " + unit.ToString());
        }
    }
    /// <summary>
    /// Same sender lookup as OnAdLoaded, then logs the reward type and amount; NewRewardVideoAdUnit
    /// passes the unit itself as sender.
    /// </summary>
    public void OnAdRewarded(object sender, AdUnitRewardEventArguments args)
    {
        SpecificAdUnit unit = null;
        try
        {
            IAdUnit adUnit = sender as IAdUnit;
            unit = adUnit.GetUnitSetup();
        }
        catch (Exception e)
        {
        }

        try
        {
            SpecificAdUnit specificAdUnit = sender as SpecificAdUnit;
            if (specificAdUnit != null)
            {
                unit = specificAdUnit;
            }
        }
        catch (Exception e)
        {
        }
        if (unit != null)
        {
            Debug.Log("AdsTest: Ad rewarded " + unit.ToString() + " Reward=" + args.Type + " , Amount=" + args.Amount);
        }
    }

    /// <summary>
    /// Logs the unit setup; SetHandlers always passes the unit as sender.
    /// </summary>
    public void OnAdOpening(IAdUnit sender, EventArgs args)
    {
        Debug.Log("AdsTest: OnAdOpening " + sender.GetUnitSetup().ToString());
    }

    public void OnAdClosed(IAdUnit sender, EventArgs args)
    {
        Debug.Log("AdsTest: OnAdClosed " + sender.GetUnitSetup().ToString());
    }

    public void OnAdLeavingApplication(IAdUnit sender, EventArgs args)
    {
        Debug.Log("AdsTest: OnAdLeavingApplication " + sender.GetUnitSetup().ToString());
    }

    /// <summary>
    /// Logs the new banner size and shows it in the message for three seconds through ClearMessage.
    /// </summary>
    private void BannerOnOnSizeChanged(object sender, ResetBannerShiftEventArguments resetBannerShiftEventArguments)
    {
        Debug.Log("AdsTest: Banner Size set " + resetBannerShiftEventArguments._Width + ", y: " + resetBannerShiftEventArguments._Height);
        this._MesageHolder.text = "Banner size changed x: " + resetBannerShiftEventArguments._Width + ", y: " + resetBannerShiftEventArguments._Height;
        StartCoroutine(ClearMessage(3));
    }

    /// <summary>
    /// Runs when the AdColony engine raises OnEngineInitialised; it only logs.
    /// </summary>
    private void AdsOnOnConfigurationCompleted(object sender, EventArgs eventArgs)
    {
        Debug.Log("AdsTest: AdColony Zone configured ");
    }
    
    /// <summary>
    /// Runs when the Tapjoy engine raises OnEngineInitialised; it only logs.
    /// </summary>
    private void HandleTapjoyConnectSuccess(object sender, EventArgs eventArgs)
    {
        Debug.Log("AdsTest: Tapjoy Connected");
    }
    
    /// <summary>
    /// Shows through the helper's banner object rather than a single unit, and does nothing without
    /// a helper instance.
    /// </summary>
    public void BannerCascadeShow()
    {
        if (AdsHelper.Instance != null)
        {
            Debug.Log("AdsTest: Showing Banner Cascade");
            AdsHelper.Instance.Banner.ShowBanner();
        }
    }
    
    /// <summary>
    /// Shows the helper's interstitial for the Test placement zone; skipped without a helper
    /// instance.
    /// </summary>
    public void InterestCascadeShow()
    {
        if (AdsHelper.Instance != null)
        {
            Debug.Log("AdsTest: Showing Interest Cascade");
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Test);
        }
    }
    
    /// <summary>
    /// Shows the helper's rewarded video, with the result reported through VideoShow as for single
    /// units.
    /// </summary>
    public void RewVideoCascadeShow()
    {
        if (AdsHelper.Instance != null)
        {
            Debug.Log("AdsTest: Showing RewVideo Cascade");
            AdsHelper.Instance.RewardedVideo.Show(VideoShow); 
        }
    }

    /// <summary>
    /// Logs the name of the Tapjoy placement that granted a reward.
    /// </summary>
    private void HandleReward(TJPlacement placement, TJActionRequest request, string itemId, int quantity)
    {
        Debug.Log("Tapjoy reward " + placement.GetName());
    }
    
    void Update () 
    {
		
    }
}
