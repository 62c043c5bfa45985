/*
 * Describes one ad unit by network, ad type, name and id. Equality and hashing use only the
 * network, type and name, so two units that differ only in UnitId count as equal; this is what
 * lets them serve as dictionary keys.
 */
using System;
using Assets.Ads.Models.Enums;

namespace Assets.Ads.Models
{
    [Serializable]
    public class SpecificAdUnit
    {
        public AdNetwork Network;
        public AdType Type;
        public string UnitName;
        public string UnitId;

        protected bool Equals(SpecificAdUnit other)
        {
            return Network == other.Network && Type == other.Type && string.Equals(UnitName, other.UnitName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a subclass instance never equals a base instance.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SpecificAdUnit) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplication wrap around. For example, if Network casts to 1
            // and Type to 2, hashCode is 1, then 397 ^ 2 = 399, then 399 * 397 = 158403, which is
            // xored with the name's hash, or with 0 for a null name.
            unchecked
            {
                var hashCode = (int) Network;
                hashCode = (hashCode*397) ^ (int) Type;
                hashCode = (hashCode*397) ^ (UnitName != null ? UnitName.GetHashCode() : 0);
                return hashCode;
            }
        }

        public SpecificAdUnit Clone()
        {
            return new SpecificAdUnit
            {
                Network = Network,
                Type = Type,
                UnitId = UnitId,
                UnitName = UnitName
            };
        }

        public override string ToString()
        {
            return string.Format("Name: {0}, Network: {1}, Type: {2}, UnitId:{3}", this.UnitName, this.Network, this.Type, this.UnitId);
        }

    }
}
