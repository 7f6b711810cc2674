/*
 * Holds three converter ratings as an immutable value and defines equality over them through
 * Compare.Double.IsEqual rather than exact ==. The hash is built from the same three values in the
 * same order.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.Interfaces
{
    public class IntegratedConverterData : EqualityComparerBase<IntegratedConverterData>, ICloneable<IntegratedConverterData>
    {
        public SZDouble RatedPower { get; }
        public SZDouble RatedCurrent { get; }
        public SZDouble MaxCurrent { get; }

        public IntegratedConverterData(SZDouble ratedPower, SZDouble ratedCurrent, SZDouble maxCurrent)
        {
            RatedPower = ratedPower;
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
        }

        public IntegratedConverterData Clone()
        {
            // All three values are passed straight back into the constructor, so the copy has the
            // same ratings.
            return new IntegratedConverterData(RatedPower, RatedCurrent, MaxCurrent);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            // A null argument or an object of another type fails this pattern and yields false.
            if (!(obj is IntegratedConverterData other))
                return false;

            // Double comparisons
            if (!Compare.Double.IsEqual(RatedPower, other.RatedPower))
                return false;
            if (!Compare.Double.IsEqual(RatedCurrent, other.RatedCurrent))
                return false;
            if (!Compare.Double.IsEqual(MaxCurrent, other.MaxCurrent))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Each value is added in the same order that Equals checks it; changing the set of
            // compared values means changing both methods together.
            var hash = new HashCode();
            hash.Add(RatedPower);
            hash.Add(RatedCurrent);
            hash.Add(MaxCurrent);
            return hash.ToHashCode();
        }
    }
}
