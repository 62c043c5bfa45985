/*
 * Shows an interstitial from a cascade of ad units. Showing is rate-limited by two `SanceInTime`
 * timers whose gap comes from the supplied function for each placement, or 70 seconds by default.
 * The first timer only decides whether a show request is reported. The second gates the real
 * attempt, and it is marked expired only after some unit actually shows. `SetupUnit` passes each
 * unit its ID and nothing else.
 */
using System;
using System.Collections.Generic;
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
    public class CascadeInterestial: CascadeAdBase<IInterstitialUnit>, IInterstitial
    {
        private readonly Func<InterestPosition, Single> _timeConstraintFunction;
        private const string SHOW_TIME_ID = "sanceInTimeId";
        private const string SHOW_REQUEST_TIME_ID = "sanceInTimeId2";

        public CascadeInterestial(List<SpecificAdUnit> adUnits, List<String> cascade, IAdEngineFactory engineFactory,
            Func<InterestPosition, Single> timeConstraintFunction) : base(adUnits, cascade, engineFactory)
        {
            _timeConstraintFunction = timeConstraintFunction;
        }

        protected override void SetupUnit(IInterstitialUnit adUnit, SpecificAdUnit unit)
        {
            adUnit.SetupUnit(new InterestialAdUnitSetup
            {
                AdUnitId = unit.UnitId
            });
        }

        public bool Show(InterestPosition placementZone)
        {
            if (AdsDisabled)
            {
                return false;
            }

            // Default gap in seconds, used when no constraint function was given.
            Single timeGap = 70.0f;
            
            if (_timeConstraintFunction != null)
            {
                timeGap = _timeConstraintFunction(placementZone);
            }

            // The request timer is checked with last argument false and the show timer with true,
            // so reporting a request and attempting a show are rate-limited separately.
            if (SanceInTime.Check(SHOW_REQUEST_TIME_ID, timeGap, 1, false))
            {
                ShowRequest();
            }

            if (SanceInTime.Check(SHOW_TIME_ID, timeGap, 1, true))
            {
                var queue = new Queue<IInterstitialUnit>(_adSetupOrder);
                bool isShown = false;
                while (!isShown && queue.Count > 0)
                {
                    var showInterestial = queue.Dequeue();
                    // Each unit's `Show` reports whether it displayed; the first success ends the
                    // loop and later units are not tried.
                    isShown = showInterestial.Show();
                }

                if (isShown)
                {
                    // Runs only after a successful show, so an attempt where no unit was ready
                    // leaves the show timer as it was.
                    SanceInTime.SetExpired(SHOW_TIME_ID);
                }
                return isShown;
            }
            return false;
        }
    }
}
