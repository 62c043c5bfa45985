/*
 * Wraps a settings object, whose concrete class depends on its network, into one flat record with
 * a typed field per network, of which only one is filled. Serialize records the network and bundle
 * id and puts the object into the matching field; Deserialize reads Type and returns that field.
 * The list and array overloads map each element and keep their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;

namespace Assets.Ads.Models
{
    [Serializable]
    public class SerializedNetworkBundleSettings
    {
        public string Bundle;
        public AdNetwork Type;
        public AdMobBundleSettings _admob;
        public AdColonyBundleSettings _adColony;
        public AppLovinBundleSettings _AppLovin;
        public UnityAdsBundleSettings _UnityAds;
        public TapjoyBundleSettings _Tapjoy;

        /// <summary>
        /// The object is stored by reference, not copied. If its class does not match its Network
        /// value, the as cast yields null, and a network not listed below leaves every typed field
        /// null.
        /// </summary>
        public static SerializedNetworkBundleSettings Serialize(AdNetworkBundleSettings settingsToSerialize)
        {
            var serializedSettings = new SerializedNetworkBundleSettings
            {
                Type = settingsToSerialize.Network,
                Bundle = settingsToSerialize.BundleId
            };

            switch (serializedSettings.Type)
            {
                case AdNetwork.AdMob:
                    serializedSettings._admob = settingsToSerialize as AdMobBundleSettings;
                    break;
                case AdNetwork.AdColony:
                    serializedSettings._adColony = settingsToSerialize as AdColonyBundleSettings;
                    break;
                case AdNetwork.AppLovin:
                    serializedSettings._AppLovin = settingsToSerialize as AppLovinBundleSettings;
                    break;
                case AdNetwork.Unity:
                    serializedSettings._UnityAds = settingsToSerialize as UnityAdsBundleSettings;
                    break;
                case AdNetwork.Tapjoy:
                    serializedSettings._Tapjoy = settingsToSerialize as TapjoyBundleSettings;
                    break;
            }

            return serializedSettings;
        }

        /// <summary>
        /// Returns the object held in the field that Type names, so after an in-memory round trip
        /// it is the same instance that was passed to Serialize; a Type not listed gives null.
        /// Bundle is not read here.
        /// </summary>
        public static AdNetworkBundleSettings Deserialize(SerializedNetworkBundleSettings settingsToDeserialize)
        {
            switch (settingsToDeserialize.Type)
            {
                case AdNetwork.AdMob:
                    return settingsToDeserialize._admob;
                case AdNetwork.AdColony:
                    return settingsToDeserialize._adColony;
                case AdNetwork.AppLovin:
                    return settingsToDeserialize._AppLovin;
                case AdNetwork.Unity:
                    return settingsToDeserialize._UnityAds;
                case AdNetwork.Tapjoy:
                    return settingsToDeserialize._Tapjoy;
            }
            return null;
        }

        /// <summary>
        /// LINQ Select throws ArgumentNullException on a null list; the order of elements is kept.
        /// </summary>
        public static SerializedNetworkBundleSettings[] Serialize(List<AdNetworkBundleSettings> settings)
        {
            return settings.Select(Serialize).ToArray();
        }

        public static List<AdNetworkBundleSettings> Deserialize(SerializedNetworkBundleSettings[] settings)
        {
            return settings.Select(Deserialize).ToList();
        }
    }
}
