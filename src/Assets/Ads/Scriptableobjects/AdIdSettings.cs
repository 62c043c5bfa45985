/*
 * Keeps a list of ad bundle ids in step with a list of per-network settings, and looks up ad units
 * by network and bundle. Adding, renaming or deleting a bundle changes the bundle list and passes
 * the same change to every AdNetworkSettings entry, so each network keeps one settings entry per
 * bundle. Lookups take the first network entry whose Network matches, then that entry's settings
 * for the bundle.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.Ads.Scriptableobjects.Models;
using UnityEngine;

namespace Assets.Ads.Scriptableobjects
{
    public class AdIdSettings : ScriptableObject
    {
        public List<AdNetworkSettings> _AdNetworkSettings;

        public List<string> _Bundles = new List<string>();

        public IEnumerable<string> GetBundles()
        {
            return _Bundles;
        }

        public void AddBundle(string adBundle)
        {
            // A new bundle copies an existing one when there is one. Only networks that are
            // enabled and hold settings for the template actually clone them.
            if (_Bundles.Count > 0)
            {
                //Use first setting as a tamplate
                var template = _Bundles.First();
                _AdNetworkSettings.ForEach(x => x.NewBundleSettings(adBundle, template));
            }
            else
            {
                _AdNetworkSettings.ForEach(x => x.NewBundleSettings(adBundle));
            }
            // The bundle is added only after the network settings are made, so First() above
            // always names an earlier bundle.
            _Bundles.Add(adBundle);
        }

        public void ChangeBundle(string adBundle, string newValue)
        {
            var bundleToChange = _Bundles.FirstOrDefault(x => x.Equals(adBundle));
            if (bundleToChange != null && !adBundle.Equals(newValue))
            {
                _Bundles.Remove(bundleToChange);
                // The new name goes to the end of the list. Renaming the first bundle therefore
                // changes which bundle later AddBundle calls use as the template.
                _Bundles.Add(newValue);
                _AdNetworkSettings.ForEach(x => x.ChangeBundle(adBundle, newValue));
            }
        }

        public void DeleteBundle(string adBundle)
        {
            if (_Bundles.Contains(adBundle))
            {
                _Bundles.Remove(adBundle);
                _AdNetworkSettings.ForEach(x => x.DeleteBundle(adBundle));
            }
        }

        public T GetBundleSettings<T>(AdNetwork network, string bundle) where T : AdNetworkBundleSettings
        {
            // First throws InvalidOperationException when no entry exists for the network. The
            // cast to T in AdNetworkSettings throws when the stored settings are of another type.
            return _AdNetworkSettings.First(x => x.Network == network).GetBundleSettings<T>(bundle);
        }

        public bool NetworkEnabled(AdNetwork network)
        {
            return _AdNetworkSettings.First(x => x.Network == network).Enabled;
        }

        public AdNetworkBundleSettings GetNetworkAdUnits(AdNetwork network, string bundle)
        {
            return _AdNetworkSettings.First(x => x.Network == network).GetBundleSettings(bundle);
        }

        public List<SpecificAdUnit> GetAdUnits(string bundle)
        {
            var result = new List<SpecificAdUnit>();
            // Disabled networks add no units. An enabled network with no entry for the bundle
            // makes the whole call throw.
            foreach (var settings in _AdNetworkSettings.Where(x => x.Enabled))
            {
                result.AddRange(settings.GetBundleSettings(bundle).AdUnits);
            }
            return result;
        }

        /// <summary>
        /// Добавляет юнит с заданными соответствиями
        /// </summary>
        public void AddAdUnit(SpecificAdUnit unit, Dictionary<string, string> ids)
        {
            // Each key is a bundle id and each value is the id used for that bundle. Every bundle
            // gets its own clone, so later edits to one bundle's unit don't touch the others.
            foreach (var item in ids)
            {
                var settings = GetNetworkAdUnits(unit.Network, item.Key);
                settings.AddUnit(unit.Clone(), item.Value);
            }
        }

        /// <summary>
        /// Удаляет юнит со всех бандлов
        /// </summary>
        public void RemoveAdUnit(SpecificAdUnit unit)
        {
            // Only the unit's own network is searched, in every known bundle, and units are
            // matched by UnitName.
            foreach (var bundle in _Bundles)
            {
                var settings = GetNetworkAdUnits(unit.Network, bundle);
                settings.RemoveUnit(unit.UnitName);
            }
        }
    }
}
