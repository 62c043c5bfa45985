/*
 * Drives a bottom-anchored banner through the ordered unit list `_adSetupOrder` inherited from
 * `CascadeAdBase`. It shows the first unit that reports ready and asks the units before it to
 * load. `SetupUnit` sets each unit's size and subscribes to its load events, so a successful load,
 * or a failed load of the unit now shown, re-enters `ShowBanner`. `_currentUnit` is the state
 * shared by showing, hiding and size reporting. `OnSizeChanged` carries the shown banner's pixel
 * size, or empty arguments after a hide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.Ads.Events;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using Assets.NordeDor.Unity.Framework.Models;
using Assets.NordeDor.Unity.Framework.Utils;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;

namespace Assets.Ads
{

    public class CascadeBanner: CascadeAdBase<IBannerUnit>, IBanner
    {
        public event EventHandler<ResetBannerShiftEventArguments> OnSizeChanged = delegate { };
        public event EventHandler OnUnitOverloaded = delegate { };
        private IBannerUnit _currentUnit;
        /// <summary>
        /// Failure limit compared with a unit's `FailsCount()` in `ShowBanner`; it is 4 unless the
        /// constructor is given another count.
        /// </summary>
        private int _maxFails;
        public CascadeBanner(List<SpecificAdUnit> adUnits, List<String> cascade, IAdEngineFactory engineFactory, int attemtsCount = 4) : base(adUnits, cascade, engineFactory)
        {
            _maxFails = attemtsCount;
        }

        protected override void SetupUnit(IBannerUnit adUnit, SpecificAdUnit unit)
        {
            BannerAdSize size = GetBannerSize(unit);
            adUnit.SetupUnit(new BannerAdUnitSetup
            {
                AdUnitId = unit.UnitId, AdPosition = AdUnitPosition.Bottom, AdSize = size
            });

            // Every successful load re-runs the whole cascade, so a higher-priority unit that
            // finishes loading can replace the one currently shown.
            adUnit.OnAdLoaded += OnBannerUnitLoaded;
            // The failure handler needs the unit itself, so the lambda passes the captured
            // `adUnit` rather than the untyped sender.
            adUnit.OnAdFailedToLoad += (sender, args) =>
            {
                OnBannerUnitFailedToLoaded(adUnit, args);
            };
        }

        private BannerAdSize GetBannerSize(SpecificAdUnit unit)
        {
            // Both conditions must hold for the classic size; any other unit, or a classic unit on
            // a screen outside the range, falls back to `SmartBanner`.
            if (unit.UnitName.Contains("Classic") && CanShowClassicBanner())
            {
                return BannerAdSize.CalsicBanner;
            }
            else
            {
                return BannerAdSize.SmartBanner;
            }
        }

        private void OnBannerUnitLoaded(object bannerUnit, EventArgs args)
        {
            ShowBanner();
        }

        private void OnBannerUnitFailedToLoaded(IBannerUnit bannerUnit, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
        {
            if (bannerUnit != null)
            {
                // Failures of units other than the shown one are ignored here; only a failure of
                // the shown unit's setup restarts the cascade.
                if (_currentUnit != null && _currentUnit.GetUnitSetup().Equals(bannerUnit.GetUnitSetup()))
                {
                    ShowBanner();
                }
            }
        }
        
        public static bool CanShowClassicBanner()
        {
            // Limits scale by dpi/160 rounded to an integer; at dpi 320 the factor is 2, so height
            // must be 800..1440 and width at least 640.
            return ( Screen.height >= 400*Mathf.RoundToInt(Screen.dpi/160f) && Screen.height <= 720*Mathf.RoundToInt(Screen.dpi/160f) ) && !(Screen.width < 320 * Mathf.RoundToInt(Screen.dpi / 160f));
        }

        public void ShowBanner()
        {
            if (AdsDisabled)
            {
                return;
            }

            ShowRequest();
            // A fresh queue copies the order on each call, so the base list is never consumed; the
            // loop ends at the first ready unit.
            var queue = new Queue<IBannerUnit>(_adSetupOrder);
            bool isShown = false;
            while (!isShown && queue.Count > 0)
            {
                var showBanner = queue.Dequeue();
                isShown = showBanner.IsReady();
                if (isShown)
                {
                    // The previous unit is hidden only when a different setup is shown, so
                    // re-showing the same unit emits no empty size.
                    if (_currentUnit != null && !_currentUnit.GetUnitSetup().Equals(showBanner.GetUnitSetup()))
                        HideBanner();
                    _currentUnit = showBanner;
                    showBanner.Show();
                    ResetSize();
                }
                else if (showBanner.FailsCount() >= _maxFails && _currentUnit == showBanner)
                {
                    // Reached only when the unit over the failure limit is the one now shown;
                    // listeners are told, `FailsCount(true)` is called and the banner is hidden.
                    OnUnitOverloaded(this, new EventArgs());
                    showBanner.FailsCount(true);
                    HideBanner();
                }
                else
                {
                    // A unit that is not ready is asked to load, and the loop moves on to the next
                    // unit in the order.
                    showBanner.Load();
                }
            }
        }

        public void HideBanner()
        {
            if (_currentUnit != null)
            {
                _currentUnit.Hide();
                // Empty arguments tell listeners the banner no longer takes space.
                OnSizeChanged(this, new ResetBannerShiftEventArguments());
            }
        }

        public void ResetSize()
        {
            OnSizeChanged(this, CalculateBannerSize());
        }

        public ResetBannerShiftEventArguments CalculateBannerSize()
        {
            if (_currentUnit != null)
            {
                return new ResetBannerShiftEventArguments
                {
                    _Height = _currentUnit.GetHeightInPixels(),
					_Width  = _currentUnit.GetWidthInPixels()
                };
            }
            // With no shown unit, listeners get default arguments rather than a size.
            return new ResetBannerShiftEventArguments();
        }
    }
}
