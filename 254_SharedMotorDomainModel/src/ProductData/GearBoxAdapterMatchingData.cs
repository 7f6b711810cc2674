/*
 * Holds the motor article number, motor short options and default flag that pair a gearbox adapter
 * with a motor, and compares two such records by value. Equals checks the two strings, IsDefault
 * and UseThermalModel exactly, and GetHashCode sums the hashes of the strings and IsDefault.
 */
using System.Diagnostics.CodeAnalysis;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductData
{
    public class GearBoxAdapterMatchingData : EqualityComparerBase<GearBoxAdapterMatchingData>
    {
        public string? MatchArtnumMotor { get; }
        public string? MatchShortOptionsMotor { get; }
        public bool IsDefault { get; }
        public bool UseThermalModel { get; }

        public GearBoxAdapterMatchingData(string? matchArtnumMotor, string? matchShortOptionsMotor, bool isDefault)
        {
            this.MatchArtnumMotor = matchArtnumMotor;
            this.MatchShortOptionsMotor= matchShortOptionsMotor;
            this.IsDefault = isDefault;
        }

        public override bool Equals(object? obj)
        {
            if (this == obj) return true;
            if (!(obj is GearBoxAdapterMatchingData other)) return false;
            // The static string.Equals compares ordinally and treats two nulls as equal, so
            // records with no motor article number on either side still match here.
            if (!string.Equals(this.MatchArtnumMotor, other.MatchArtnumMotor)) return false;
            if (!string.Equals(this.MatchShortOptionsMotor, other.MatchShortOptionsMotor)) return false;
            if (this.IsDefault != other.IsDefault) return false;
            if (this.UseThermalModel != other.UseThermalModel) return false;
            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = 0;
            // A null string adds nothing to the sum, and UseThermalModel is not hashed; since the
            // hash reads only fields that Equals also compares, equal records still hash alike.
            if (this.MatchArtnumMotor is not null)
                hashCode += this.MatchArtnumMotor.GetHashCode();
            if (this.MatchShortOptionsMotor is not null)
                hashCode += this.MatchShortOptionsMotor.GetHashCode();
            hashCode += this.IsDefault.GetHashCode();
            return hashCode;
        }
    }
}
