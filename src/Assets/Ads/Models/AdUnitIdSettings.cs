/*
 * Maps bundle names to per-bundle tables from ad unit to unit id, with one active bundle chosen by
 * SetActiveBundle. The AddUnit overload without a bundle name and GetUnitId both work on the
 * active bundle, and they throw InvalidOperationException until one is set. Units are matched by
 * SpecificAdUnit equality, which ignores UnitId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Ads.Models
{
    public class AdUnitIdSettings
    {
        public string BundleId;
        public Dictionary<string, Dictionary<SpecificAdUnit, string>> Settings = new Dictionary<string, Dictionary<SpecificAdUnit, string>>();

        public void SetActiveBundle(string adBundle)
        {
            if (Settings.ContainsKey(adBundle))
                BundleId = adBundle;
            else throw new ArgumentException("No adbundle like " + adBundle + " exists");
        }

        /// <summary>
        /// A new bundle starts as a copy of the first enumerated bundle's table, with the keys
        /// shared by reference; a repeated bundle name makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public void AddBundle(string adBundle)
        {
            if (Settings.Count > 0)
                Settings.Add(adBundle, new Dictionary<SpecificAdUnit, string>(Settings.First().Value));
            else
                Settings.Add(adBundle, new Dictionary<SpecificAdUnit, string>());
        }

        public IEnumerable<string> GetBundles()
        {
            return Settings.Keys;
        }

        public void AddUnit(SpecificAdUnit unit, string unitId)
        {
            CheckBundleSet();
            // Adding a unit that equals one already present by network, type and name throws
            // ArgumentException.
            Settings[BundleId].Add(unit, unitId);
        }

        public void AddUnit(string bundle, SpecificAdUnit unit, string unitId)
        {
            if (Settings.ContainsKey(bundle))
            {
                Settings[bundle].Add(unit, unitId);
            }
            else
            {
                throw new KeyNotFoundException("Bundle not present " + bundle);
            }

        }

        public string GetUnitId(string unitName)
        {
            CheckBundleSet();
            // First throws InvalidOperationException when the active bundle has no unit of that
            // name.
            return Settings[BundleId].First(x => x.Key.UnitName.Equals(unitName)).Value;
        }

        private void CheckBundleSet()
        {
            if (string.IsNullOrEmpty(BundleId))
                throw new InvalidOperationException("Bundle id not set");
        }
    }
}
