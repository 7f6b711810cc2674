/*
 * Holds the same four nullable peak powers as RampUpPowerResult, but compares them exactly through
 * Nullable<double>.Equals. Under that comparison two nulls are equal, null against a value is not,
 * and otherwise double.Equals decides; it counts NaN as equal to NaN. A parameterless constructor
 * gives an instance with every power null.
 */
using System;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    public class RampupPowerDataOnMotor : EqualityComparerBase<RampupPowerDataOnMotor>, ICloneable<RampupPowerDataOnMotor>
    {

        public RampupPowerDataOnMotor(double? maxRampUpMechanicalPower, double? maxRampDownMechanicalPower, double? maxRampUpInfeedPower, double? maxRampDownInfeedPower)
        {
            MaxRampUpMechanicalPower = maxRampUpMechanicalPower;
            MaxRampDownMechanicalPower = maxRampDownMechanicalPower;
            MaxRampUpInfeedPower = maxRampUpInfeedPower;
            MaxRampDownInfeedPower = maxRampDownInfeedPower;
        }
        /// <summary>
        /// Getter-only properties can be set only in a constructor, so all four powers stay null.
        /// Such an instance equals any other built with four nulls.
        /// </summary>
        public RampupPowerDataOnMotor()
        {
        }

        public double? MaxRampUpMechanicalPower { get; }
        public double? MaxRampDownMechanicalPower { get; }
        public double? MaxRampUpInfeedPower { get; }
        public double? MaxRampDownInfeedPower { get; }

        public RampupPowerDataOnMotor Clone()
        {
            return new RampupPowerDataOnMotor(this.MaxRampUpMechanicalPower, this.MaxRampDownMechanicalPower, this.MaxRampUpInfeedPower, MaxRampDownInfeedPower);
        }

        public override bool Equals(object obj)
        {
            // The null check comes first; its place relative to the reference check changes no
            // result, because this is never null.
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is RampupPowerDataOnMotor objAsRampupPowerData))
            {
                return false;
            }

            // The && chain stops at the first power that differs. For example, 5.0 against null
            // returns false before the other three are looked at.
            return this.MaxRampUpMechanicalPower.Equals(objAsRampupPowerData.MaxRampUpMechanicalPower) &&
                this.MaxRampDownMechanicalPower.Equals(objAsRampupPowerData.MaxRampDownMechanicalPower) &&
                this.MaxRampUpInfeedPower.Equals(objAsRampupPowerData.MaxRampUpInfeedPower) &&
                this.MaxRampDownInfeedPower.Equals(objAsRampupPowerData.MaxRampDownInfeedPower);
        }

        public override int GetHashCode()
        {
            // Adding in the same order as Equals keeps the hash tied to exactly the members that
            // decide equality.
            var hash = new HashCode();
            hash.Add(this.MaxRampUpMechanicalPower);
            hash.Add(this.MaxRampDownMechanicalPower);
            hash.Add(this.MaxRampUpInfeedPower);
            hash.Add(this.MaxRampDownInfeedPower);
            return hash.ToHashCode();
        }
    }
}
