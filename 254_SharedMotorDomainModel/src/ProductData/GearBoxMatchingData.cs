/*
 * Holds the article number and short options that a gearbox is matched on, and compares records by
 * both strings exactly, counting two nulls as equal.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductData
{
    public class GearBoxMatchingData : EqualityComparerBase<GearBoxMatchingData>
    {
        public string? MatchArtnum { get; }
        public string? MatchShortOptions { get; }
        public bool UseThermalModel { get; }

        public GearBoxMatchingData(string? matchArtnum, string? matchShortOptions)
        {
            this.MatchArtnum = matchArtnum;
            this.MatchShortOptions = matchShortOptions;
        }

        public override bool Equals(object? obj)
        {
            if (this == obj) return true;
            if (!(obj is GearBoxMatchingData other)) return false;
            if (!string.Equals(this.MatchArtnum, other.MatchArtnum)) return false;
            if (!string.Equals(this.MatchShortOptions, other.MatchShortOptions)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = 0;
            // Each non-null string adds its hash, so a record with both strings null hashes to 0;
            // records whose two values are swapped between the properties hash alike yet differ
            // under Equals.
            if (this.MatchArtnum is not null)
                hashCode += this.MatchArtnum.GetHashCode();
            if (this.MatchShortOptions is not null)
                hashCode += this.MatchShortOptions.GetHashCode();
            return hashCode;
        }
    }
}
