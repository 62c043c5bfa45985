/*
 * Holds one ad network's configuration for a bundle: its network, bundle id and a list of named ad
 * units, with helpers to add, look up and remove units. Subclasses add their own keys and
 * implement Clone, using CloneUnits so that copies never share unit objects. CreateSettings picks
 * the subclass from an AdNetwork value, and each subclass constructor sets its own Network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.Models
{
    [Serializable]
    public abstract class AdNetworkBundleSettings
    {
        public AdNetwork Network;

        public string BundleId;

        public List<SpecificAdUnit> AdUnits = new List<SpecificAdUnit>();

        /// <summary>
        /// Stores the given unit object itself after overwriting its UnitId; the unit's Network is
        /// left as the caller set it.
        /// </summary>
        public void AddUnit(SpecificAdUnit unit, string unitId)
        {
            unit.UnitId = unitId;
            AdUnits.Add(unit);
        }

        /// <summary>
        /// Builds a fresh unit tagged with this bundle's Network, so units added here match their
        /// owner.
        /// </summary>
        public void AddUnit(string unitName ,AdType unitType, string unitId)
        {
            AdUnits.Add(new SpecificAdUnit(){Network = Network , Type =  unitType, UnitName = unitName, UnitId = unitId});
        }

        /// <summary>
        /// First throws InvalidOperationException when no unit has that name.
        /// </summary>
        public SpecificAdUnit GetUnit(string unitName)
        {
            return AdUnits.First(x => x.UnitName.Equals(unitName));
        }

        /// <summary>
        /// Removes only the first unit with the name; a name that is not present is ignored.
        /// </summary>
        public void RemoveUnit(string unitName)
        {
            var unit = AdUnits.FirstOrDefault(x => x.UnitName == unitName);
            if (unit != null)
                AdUnits.Remove(unit);
        }

        protected List<SpecificAdUnit> CloneUnits()
        {
            return AdUnits.Select(x => x.Clone()).ToList();
        }

        public abstract AdNetworkBundleSettings Clone();

        /// <summary>
        /// Creates an instance of AdNetworkBundleSettings of the given type.
        /// </summary>
        public static AdNetworkBundleSettings CreateSettings(AdNetwork network)
        {
            switch (network)
            {
                case AdNetwork.AdMob:
                    return new AdMobBundleSettings();
                case AdNetwork.AdColony:
                    return new AdColonyBundleSettings();
                case AdNetwork.AppLovin:
                    return new AppLovinBundleSettings();
                case AdNetwork.Unity:
                    return new UnityAdsBundleSettings();
                case AdNetwork.Tapjoy:
                    return new TapjoyBundleSettings();
                default:
                    throw new Exception("Creating settings for unknown network");               
            }
        }
    }
}
