/*
 * Unit tests for the ad configuration model: adding, renaming and deleting bundles across every
 * network's settings, cloning a new bundle from the first one, JSON round trips of per-network
 * bundle settings, unit-id lookup by active bundle, and equality of specific ad units. Most tests
 * start from the player's prepared settings, which the assertions show hold bundleA and bundleB
 * with AdMob and Unity units. The remaining tests build their objects directly. Each test makes
 * its own instances, so no state passes between tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Ads.Models;
using Assets.Ads.Models.Enums;
using Assets.Ads.Models.Newtworks;
using Assets.Ads.Scriptableobjects.Models;
using Newtonsoft.Json;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AdSettingsTests
    {
        [Fact]
        public void BundlesAndUnitsAreAddedRenamedAndDeletedAcrossNetworks()
        {
            var s = Scenes.AdSettings();
            s.AddBundle("bundleC");
            s.ChangeBundle("bundleC", "bundleD");
            // Ids are given only for bundleA and bundleD, and the assertions check only those two,
            // not what bundleB receives.
            s.AddAdUnit(new SpecificAdUnit { Network = AdNetwork.AdMob, Type = AdType.Interest, UnitName = "Extra" },
                new Dictionary<string, string> { { "bundleA", "x-a" }, { "bundleD", "x-d" } });
            // The unit to remove carries no Type and no id, yet AdMobVideo leaves every bundle, as
            // checked below.
            s.RemoveAdUnit(new SpecificAdUnit { Network = AdNetwork.AdMob, UnitName = "AdMobVideo" });

            // bundleC was appended and then renamed, and a renamed bundle takes the last place, so
            // bundleD comes after bundleB.
            Assert.Equal(new[] { "bundleA", "bundleB", "bundleD" }, s._Bundles);
            Assert.Equal("x-a", s.GetNetworkAdUnits(AdNetwork.AdMob, "bundleA").GetUnit("Extra").UnitId);
            Assert.Equal("x-d", s.GetNetworkAdUnits(AdNetwork.AdMob, "bundleD").GetUnit("Extra").UnitId);
            Assert.All(s._Bundles, b => Assert.DoesNotContain(s.GetAdUnits(b), u => u.UnitName == "AdMobVideo"));
            // bundleD was cloned from bundleA when it was added as bundleC, so it holds the Unity
            // unit without ever being given one directly.
            Assert.Contains(s.GetAdUnits("bundleD"), u => u.UnitName == "UnityVideo");

            s.DeleteBundle("bundleD");
            Assert.Equal(new[] { "bundleA", "bundleB" }, s._Bundles);
            // Once a bundle is deleted, asking for its units throws instead of returning an empty
            // list.
            Assert.Throws<InvalidOperationException>(() => s.GetAdUnits("bundleD"));
        }

        [Fact]
        public void NewBundleClonesTheFirstBundleOnEnabledNetworksOnly()
        {
            var s = Scenes.AdSettings();
            // Unity is disabled before the add, so the new bundle copies only AdMob's bundleA
            // settings, and Unity gets an entry with no units.
            s._AdNetworkSettings.First(x => x.Network == AdNetwork.Unity).Enabled = false;
            s.AddBundle("bundleC");
            var a = s.GetBundleSettings<AdMobBundleSettings>(AdNetwork.AdMob, "bundleA");
            var c = s.GetBundleSettings<AdMobBundleSettings>(AdNetwork.AdMob, "bundleC");

            Assert.Equal("admob-app-bundleA", c.AppId);
            Assert.Equal(a.AdUnits.Select(u => u.UnitId), c.AdUnits.Select(u => u.UnitId));
            // Editing the clone's unit id leaves bundleA's unit as it was, so the units are
            // copied, not shared.
            c.AdUnits[0].UnitId = "changed";
            Assert.NotEqual("changed", a.AdUnits[0].UnitId);
            Assert.Empty(s.GetNetworkAdUnits(AdNetwork.Unity, "bundleC").AdUnits);
            // GetAdUnits leaves out the units of a disabled network, even for a bundle that
            // existed before the network was disabled.
            Assert.DoesNotContain(s.GetAdUnits("bundleA"), u => u.Network == AdNetwork.Unity);

            // With no bundle yet, the first one copies the settings that have no bundle id.
            var network = ScriptableObject.CreateInstance<AdNetworkSettings>();
            network.Network = AdNetwork.AdMob;
            network.Enabled = true;
            network.NewBundleSettings("");
            network.GetBundleSettings<AdMobBundleSettings>("").AppId = "template";
            var first = ScriptableObject.CreateInstance<Assets.Ads.Scriptableobjects.AdIdSettings>();
            first._AdNetworkSettings = new List<AdNetworkSettings> { network };
            first.AddBundle("bundle1");
            Assert.Equal("template", first.GetBundleSettings<AdMobBundleSettings>(AdNetwork.AdMob, "bundle1").AppId);
        }

        [Fact]
        public void RenamedBundleMovesToTheEndWithItsSettings()
        {
            var s = Scenes.AdSettings();
            s.ChangeBundle("bundleA", "bundleZ");
            // Renaming a bundle that does not exist changes nothing and throws nothing, so bundleY
            // never appears.
            s.ChangeBundle("missing", "bundleY");

            Assert.Equal(new[] { "bundleB", "bundleZ" }, s._Bundles);
            // The AppId and unit ids stay the ones made for bundleA; only the bundle's name and
            // place change.
            Assert.Equal("admob-app-bundleA", s.GetBundleSettings<AdMobBundleSettings>(AdNetwork.AdMob, "bundleZ").AppId);
            Assert.Equal("unityvideo-bundleA", s.GetNetworkAdUnits(AdNetwork.Unity, "bundleZ").GetUnit("UnityVideo").UnitId);
        }

        [Theory]
        [InlineData(AdNetwork.Unity)]
        [InlineData(AdNetwork.AdColony)]
        [InlineData(AdNetwork.AdMob)]
        [InlineData(AdNetwork.AppLovin)]
        [InlineData(AdNetwork.Tapjoy)]
        public void NetworkSettingsSurviveSerializationWithTheirOwnType(AdNetwork network)
        {
            var source = ScriptableObject.CreateInstance<AdNetworkSettings>();
            source.Network = network;
            source.NewBundleSettings("b1");
            source.NewBundleSettings("b2");
            source.GetBundleSettings("b2").AddUnit("U", AdType.Interest, "id-u");
            // The serialized form lives in a private field, reached by reflection so the test can
            // pass exactly that array through Json.NET.
            var field = typeof(AdNetworkSettings).GetField("_serializedSettings", BindingFlags.Instance | BindingFlags.NonPublic);

            // OnBeforeSerialize fills the field from the live settings, so it has to run before
            // the field is read.
            source.OnBeforeSerialize();
            string json = JsonConvert.SerializeObject(field.GetValue(source));
            var copy = ScriptableObject.CreateInstance<AdNetworkSettings>();
            field.SetValue(copy, JsonConvert.DeserializeObject<SerializedNetworkBundleSettings[]>(json));
            // OnAfterDeserialize rebuilds Settings from the restored array, keeping the order b1
            // then b2.
            copy.OnAfterDeserialize();

            Assert.Equal(new[] { "b1", "b2" }, copy.Settings.Select(x => x.BundleId));
            // Each restored entry has the runtime type that CreateSettings gives for its network,
            // not just the base settings type, and this is checked for all five networks in the
            // rows.
            Assert.All(copy.Settings, x => Assert.IsType(AdNetworkBundleSettings.CreateSettings(network).GetType(), x));
            // The unit added to b2 before serializing comes back with its id.
            Assert.Equal("id-u", copy.GetBundleSettings("b2").GetUnit("U").UnitId);
        }

        [Fact]
        public void UnitIdSettingsLookUpIdsInTheActiveBundleAndNewBundlesCopyTheFirst()
        {
            var s = new AdUnitIdSettings();
            var unit = new SpecificAdUnit { Network = AdNetwork.AdMob, Type = AdType.Banner, UnitName = "Banner" };
            s.AddBundle("a");
            s.SetActiveBundle("a");
            // This overload adds the unit to the active bundle, which is a.
            s.AddUnit(unit, "id-a");
            // b is created after a already holds Banner and copies it, which is why Banner
            // resolves to id-a when b is active.
            s.AddBundle("b");
            s.AddUnit("b", new SpecificAdUnit { Network = AdNetwork.Unity, Type = AdType.Interest, UnitName = "Inter" }, "id-b");

            Assert.Equal("id-a", s.GetUnitId("Banner"));
            // Inter was added to b only, so looking it up while a is active throws.
            Assert.Throws<InvalidOperationException>(() => s.GetUnitId("Inter"));
            s.SetActiveBundle("b");
            Assert.Equal("id-a", s.GetUnitId("Banner"));
            Assert.Equal("id-b", s.GetUnitId("Inter"));
        }

        [Fact]
        public void UnitIdSettingsRejectUnknownBundlesNoActiveBundleAndAnEqualUnit()
        {
            var s = new AdUnitIdSettings();
            var unit = new SpecificAdUnit { Network = AdNetwork.AdMob, Type = AdType.Banner, UnitName = "Banner" };
            // With no active bundle, the two-argument AddUnit throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => s.AddUnit(unit, "id"));
            Assert.Throws<ArgumentException>(() => s.SetActiveBundle("a"));
            // Naming an unknown bundle directly throws KeyNotFoundException, a different exception
            // from the one SetActiveBundle throws.
            Assert.Throws<KeyNotFoundException>(() => s.AddUnit("a", unit, "id"));
            s.AddBundle("a");
            s.SetActiveBundle("a");
            s.AddUnit(unit, "id");
            // A clone equals the original even with another id, so it counts as a duplicate and is
            // refused.
            Assert.Throws<ArgumentException>(() => s.AddUnit(unit.Clone(), "other-id"));
        }

        [Theory]
        [InlineData(AdNetwork.AdMob, AdType.Banner, "Banner", true)]
        [InlineData(AdNetwork.Unity, AdType.Banner, "Banner", false)]
        [InlineData(AdNetwork.AdMob, AdType.Interest, "Banner", false)]
        [InlineData(AdNetwork.AdMob, AdType.Banner, "Other", false)]
        public void SpecificAdUnitsAreEqualByNetworkTypeAndNameWhateverTheirId(AdNetwork network, AdType type, string name, bool equal)
        {
            var unit = new SpecificAdUnit { Network = AdNetwork.AdMob, Type = AdType.Banner, UnitName = "Banner", UnitId = "id1" };
            var other = new SpecificAdUnit { Network = network, Type = type, UnitName = name, UnitId = "id2" };
            // Only the first row matches in network, type and name; the differing UnitId never
            // affects the result.
            Assert.Equal(equal, unit.Equals(other));
            // The dictionary lookup checks that GetHashCode agrees with Equals, not Equals alone.
            Assert.Equal(equal, new Dictionary<SpecificAdUnit, int> { { unit, 1 } }.ContainsKey(other));
        }
    }
}
