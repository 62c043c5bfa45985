/*
 * Builds an ordered list of ad units of one kind from a cascade of unit names and acts as a single
 * ad over them. For each name, the constructor finds its config, has AdUnitFactory create the
 * unit, lets the subclass set it up and subscribes to its events. After that it starts loading
 * every unit. The cascade counts as ready when any of its units is ready. Every unit event is
 * raised again with the unit it came from as sender, so subscribers can tell which unit fired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.AdEngines;
using Assets.Ads.Models;
using Assets.NordeDor.Unity.Framework.Ads.Interfaces;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Assets.Ads
{
    public abstract class CascadeAdBase<T> : Ad where T : IAdUnit
    {
        protected readonly IAdEngineFactory _adEngineFactory;
        protected List<T> _adSetupOrder;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdShown = delegate { };
        public event EventHandler<AdUnitEventArguments> OnShowRequest = delegate { };
        public event EventHandler<AdUnitEventArguments> OnAdLoading = delegate { };

        protected CascadeAdBase(List<SpecificAdUnit> adUnits, List<string> cascade, IAdEngineFactory engineFactory)
        {
            _adEngineFactory = engineFactory;
            // All units are created and wired before any Load call, so events raised during
            // loading already reach this object's subscribers.
            InitialiseUnits(adUnits, cascade);
            _adSetupOrder.ForEach(x => x.Load());
        }

        public override bool IsReady()
        {
            // True if at least one unit in the cascade is ready; false when the cascade has no
            // units.
            return _adSetupOrder.Any(x => x.IsReady());
        }

        private void InitialiseUnits(List<SpecificAdUnit> adUnits, List<string> cascade)
        {
            _adSetupOrder = new List<T>();
            // Example: cascade ["a", "x", "b"] with configs only for a and b yields units a then
            // b, plus a warning for x. A name repeated in the cascade yields one unit for each
            // time it appears.
            foreach (var item in cascade)
            {
                // Matches on UnitName only; if several configs share a name, the first one wins.
                var adUnitConfigFound = adUnits.FirstOrDefault(x => x.UnitName == item);

                if (adUnitConfigFound == null)
                {
                    Debug.LogWarning(string.Format("Ad unit not found skipping initialization : Name: {0}", item));
                    continue;
                }

                var unit = NewAdUnit(adUnitConfigFound);

                // If a config exists but the factory returns no unit for it, construction is
                // aborted.
                if (unit == null)
                    throw new TypeInitializationException(typeof(T).FullName,
                        new Exception(string.Format("Somethign wrong with creating ad unit : Name: {0}, Network: {1}, Type: {2}, Id: {3}",
                                        adUnitConfigFound.UnitName, adUnitConfigFound.Network, adUnitConfigFound.Type, adUnitConfigFound.UnitId)));
                
                _adSetupOrder.Add(unit);
            }
        }

        private T NewAdUnit(SpecificAdUnit unit)
        {
            var adUnit = AdUnitFactory.CreateUnit<T>(unit, _adEngineFactory);

            if (adUnit != null)
            {
                // SetupUnit is abstract and runs from the base constructor, so a derived class's
                // constructor body has not yet run when it is called.
                SetupUnit(adUnit, unit);

                // The unit itself, not the lambda's sender, becomes the sender of the re-raised
                // event.
                adUnit.OnAdLoaded += (sender, args) => OnAdLoaded(adUnit, args);
                adUnit.OnAdFailedToLoad += (sender, args) => OnAdFailedToLoad(adUnit, args);
                adUnit.OnAdOpening += (sender, args) => OnAdOpening(adUnit, args);
                adUnit.OnAdClosed += (sender, args) => OnAdClosed(adUnit, args);
                adUnit.OnAdLeavingApplication += (sender, args) => OnAdLeavingApplication(adUnit, args);
                adUnit.OnAdShown += (sender, args) => OnAdShown(adUnit, args);
                adUnit.OnAdLoading += (sender, args) => OnAdLoading(adUnit, args);
                adUnit.OnShowRequest += (sender, args) => OnShowRequest(adUnit, args);
            }

            return adUnit;
        }

        protected void ShowRequest()
        {
            // Raised with this cascade as sender and with arguments that have no unit set.
            OnShowRequest(this, new AdUnitEventArguments());
        }

        protected abstract void SetupUnit(T adUnit, SpecificAdUnit unit);
    }
}
