/*
 * Immutable set of three double values (maximum power, rated power and maximum drive line-up),
 * with value equality through IsEqual and a copy via Clone.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainModel.LineModule.ProductData
{
    public class LineModuleAdjustedData: EqualityComparerBase<LineModuleAdjustedData>, ICloneable<LineModuleAdjustedData>
    {
        public double MaxPower { get; }

        public double RatedPower { get; }

        public double MaxDriveLineUp { get; }

        public LineModuleAdjustedData(double maxPower, double ratedPower, double maxDriveLineUp)
        {
            MaxPower = maxPower;
            RatedPower = ratedPower;
            MaxDriveLineUp = maxDriveLineUp;
        }

        /// <summary>
        /// All members are doubles, so a new instance with the same three values is a full copy.
        /// </summary>
        public LineModuleAdjustedData Clone()
        {
            return new LineModuleAdjustedData(MaxPower, RatedPower, MaxDriveLineUp);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not LineModuleAdjustedData other)
            {
                return false;
            }

            // Each value uses the IsEqual extension from Sizer.Significance.Compare rather than
            // ==, and all three must match.
            return MaxPower.IsEqual(other.MaxPower) &&
                   RatedPower.IsEqual(other.RatedPower) &&
                   MaxDriveLineUp.IsEqual(other.MaxDriveLineUp);
        }

        public override int GetHashCode()
        {
            // Combines the three raw doubles in the order Equals checks them.
            return HashCode.Combine(MaxPower, RatedPower, MaxDriveLineUp);
        }
    }
}
