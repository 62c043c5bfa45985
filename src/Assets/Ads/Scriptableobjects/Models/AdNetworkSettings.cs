/*
 * Holds the per-bundle settings of one ad network and creates, clones, renames or removes them by
 * bundle id. Unity serialization goes through the _serializedSettings array: Settings is written
 * into it before saving and rebuilt from it after loading. Any change to Settings is therefore
 * kept only through OnBeforeSerialize.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using UnityEngine;

namespace Assets.Ads.Scriptableobjects.Models
{
    [System.Serializable]
    public class AdNetworkSettings : ScriptableObject, ISerializationCallbackReceiver
    {
        public AdNetwork Network;

        public bool Enabled;

        public List<AdNetworkBundleSettings> Settings = new List<AdNetworkBundleSettings>();

        [SerializeField] private SerializedNetworkBundleSettings[] _serializedSettings;

        public T GetBundleSettings<T>(string bundle) where T : AdNetworkBundleSettings
        {
            // First throws when no entry has this BundleId. The cast throws InvalidCastException
            // when the entry is not a T.
            return (T) Settings.First(x => x.BundleId == bundle);
        }

        public AdNetworkBundleSettings GetBundleSettings(string bundle)
        {
            return Settings.First(x => x.BundleId == bundle);
        }


        public void NewBundleSettings(string bundle, string template = "")
        {
            // A clone is made only when the network is enabled and an entry for the template
            // exists. For example, an enabled network with bundle "a" gets a copy of "a" for
            // AddBundle("b"). Otherwise a fresh default is made for the network.
            if (Enabled)
            {
                var templateObj = Settings.FirstOrDefault(x => x.BundleId == template);
                if (templateObj != null)
                {
                    var clone = templateObj.Clone();
                    clone.BundleId = bundle;
                    Settings.Add(clone);
                    return;
                }
            }
            var created = AdNetworkBundleSettings.CreateSettings(Network);
            created.BundleId = bundle;
            Settings.Add(created);
        }

        public void DeleteBundle(string bundle)
        {
            Settings.RemoveAll(x => x.BundleId == bundle);
        }

        public void ChangeBundle(string adBundle, string newValue)
        {
            // Every entry with the old id is renamed and stays in its place in the list.
            Settings.Where(x => x.BundleId == adBundle).ToList().ForEach(x => x.BundleId = newValue);   
        }

        #region Serialization

        public void OnBeforeSerialize()
        {
            _serializedSettings = SerializedNetworkBundleSettings.Serialize(Settings);
        }

        public void OnAfterDeserialize()
        {
            // Replaces the whole list, so earlier in-memory Settings objects are dropped.
            Settings = SerializedNetworkBundleSettings.Deserialize(_serializedSettings);
        }

        #endregion
    }
}
