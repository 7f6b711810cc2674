/*
 * Wraps a single ramp-up calculator as a request value that can be copied and compared. Clone
 * duplicates the calculator through its own Clone. Two inputs are equal when their calculators are
 * equal under the calculator type's own Equals.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces;

namespace Shared.Common.ApplicationServices.General.SS_CalculateRampUp
{
    public class CalculateRampUpInput : EqualityComparerBase<CalculateRampUpInput>, ICloneable<CalculateRampUpInput>
    {
        public CalculateRampUpInput(IRampUpCalculator rampUpCalculator)
        {
            RampUpCalculator = rampUpCalculator;
        }

        public IRampUpCalculator RampUpCalculator { get; }
        
        public CalculateRampUpInput Clone()
        {
            // A null calculator stays null in the copy; otherwise the copy holds whatever the
            // calculator's Clone returns.
            return new CalculateRampUpInput(RampUpCalculator?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            if (obj == null) return false;

            if (!(obj is CalculateRampUpInput objectAsCalculateRampUpInput))
                return false;

            if (!EqualityComparer<IRampUpCalculator>.Default.Equals(RampUpCalculator, objectAsCalculateRampUpInput.RampUpCalculator))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine is seeded per process, so this value agrees with Equals within a
            // run but is not stable across runs.
            return HashCode.Combine(RampUpCalculator);
        }
    }
}
