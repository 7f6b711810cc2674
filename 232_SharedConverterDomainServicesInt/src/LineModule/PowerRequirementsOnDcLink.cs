/*
 * Records the four power values a DC link has to supply: continuous and maximum power, each also
 * for regenerative operation. Its properties have public setters, so an instance can change after
 * construction. Equals compares all four through Compare.Double.IsEqual, and Clone copies the
 * plain doubles.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.LineModule
{
    public class PowerRequirementsOnDcLink : EqualityComparerBase<PowerRequirementsOnDcLink>, ICloneable<PowerRequirementsOnDcLink>
    {
        /// <summary>
        /// Settable: changing any of the four values while the instance is a key in a hashed
        /// collection changes its hash and can make that entry unreachable.
        /// </summary>
        public double ContinuousPower { get; set; }

        public double MaxPower { get; set; }

        public double RegenerativeContinuousPower { get; set; }

        public double RegenerativeMaxPower { get; set; }

        public PowerRequirementsOnDcLink(double continuousPower, double maxPower, double regenerativeContinuousPower, double regenerativeMaxPower)
        {
            ContinuousPower = continuousPower;
            MaxPower = maxPower;
            RegenerativeContinuousPower = regenerativeContinuousPower;
            RegenerativeMaxPower = regenerativeMaxPower;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is PowerRequirementsOnDcLink other))
            {
                return false;
            }

            // Reached only for a non-null object of matching type, since the pattern above already
            // returns false for null.
            if (this == obj)
            {
                return true;
            }

            if (!Compare.Double.IsEqual(ContinuousPower, other.ContinuousPower))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MaxPower, other.MaxPower))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(RegenerativeContinuousPower, other.RegenerativeContinuousPower))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(RegenerativeMaxPower, other.RegenerativeMaxPower))
            {
                return false;
            }

            return true;
        }
        
        public override int GetHashCode() =>
            HashCode.Combine(ContinuousPower, MaxPower, RegenerativeContinuousPower, RegenerativeMaxPower);

        /// <summary>
        /// All four members are doubles, so the copy shares nothing with the source, and later
        /// setter calls on one do not affect the other.
        /// </summary>
        public PowerRequirementsOnDcLink Clone()
        {
            return new PowerRequirementsOnDcLink(ContinuousPower, MaxPower, RegenerativeContinuousPower, RegenerativeMaxPower);
        }
    }
}
