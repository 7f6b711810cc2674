/*
 * Holds four nullable peak powers: mechanical and infeed, each for ramp-up and ramp-down. Value
 * equality compares them through the Significance library's Double.IsNullableEqual rather than
 * with plain ==. GetHashCode combines the same four values.
 */
using Siemens.Sizer.Significance;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    public class RampUpPowerResult : EqualityComparerBase<RampUpPowerResult>, ICloneable<RampUpPowerResult>
    {
        public double? MaxRampUpMechanicalPower {get;}
        public double? MaxRampDownMechanicalPower{get;}
        public double? MaxRampUpInfeedPower{get;}
        public double? MaxRampDownInfeedPower{get;}

        public RampUpPowerResult(
            double? maxRampUpMechanicalPower,
            double? maxRampDownMechanicalPower,
            double? maxRampUpInfeedPower,
            double? maxRampDownInfeedPower)
        {
            MaxRampUpMechanicalPower = maxRampUpMechanicalPower;
            MaxRampDownMechanicalPower = maxRampDownMechanicalPower;
            MaxRampUpInfeedPower = maxRampUpInfeedPower;
            MaxRampDownInfeedPower = maxRampDownInfeedPower;
        }

        /// <summary>
        /// The four values are nullable doubles, which are value types, so the copy shares nothing
        /// with the original.
        /// </summary>
        public RampUpPowerResult Clone()
        {
            return new RampUpPowerResult(MaxRampUpMechanicalPower,MaxRampDownMechanicalPower,MaxRampUpInfeedPower,MaxRampDownInfeedPower);
        }


        public override bool Equals(object obj)
        {
            // The same instance is equal without comparing the values.
            if (ReferenceEquals(this, obj))
                return true;

            if (obj == null)
                return false;

            // Anything other than a RampUpPowerResult is unequal.
            if (!(obj is RampUpPowerResult item))
                return false;

            // Double here is the file's alias for Siemens.Sizer.Significance.Compare.Double, not
            // System.Double. Each power goes through its IsNullableEqual, and the first mismatch
            // returns false.
            if (!Double.IsNullableEqual(MaxRampUpMechanicalPower, item.MaxRampUpMechanicalPower))
                return false;

            if (!Double.IsNullableEqual(MaxRampDownMechanicalPower, item.MaxRampDownMechanicalPower))
                return false;

            if (!Double.IsNullableEqual(MaxRampUpInfeedPower, item.MaxRampUpInfeedPower))
                return false;

            if (!Double.IsNullableEqual(MaxRampDownInfeedPower, item.MaxRampDownInfeedPower))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // The four powers are hashed in the same order in which Equals compares them.
            return HashCode.Combine(
                MaxRampUpMechanicalPower,
                MaxRampDownMechanicalPower,
                MaxRampUpInfeedPower,
                MaxRampDownInfeedPower);
        }

    }
}
