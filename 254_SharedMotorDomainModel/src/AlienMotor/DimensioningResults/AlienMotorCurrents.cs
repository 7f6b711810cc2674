/*
 * Bundles four optional current values from a motor dimensioning result into an immutable object
 * that can be cloned and compared by value. The constructor is the only place values are set.
 * Clone reuses it, while Equals and GetHashCode both use all four currents.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.DimensioningResults
{
    public class AlienMotorCurrents : EqualityComparerBase<AlienMotorCurrents>, ICloneable<AlienMotorCurrents>
    {
        /// <summary>
        /// Each current may be null; values are stored as given, without range checks.
        /// </summary>
        public AlienMotorCurrents(double? rmsCurrent, double? maxCurrent, double? maxRegenCurrent,
            double? stallCurrent)
        {
            RmsCurrent = rmsCurrent;
            MaxCurrent = maxCurrent;
            MaxRegenCurrent = maxRegenCurrent;
            StallCurrent = stallCurrent;
        }

        public double? RmsCurrent { get; }

        public double? MaxCurrent { get; }

        public double? MaxRegenCurrent { get; }

        public double? StallCurrent { get; }

        public AlienMotorCurrents Clone()
        {
            return new AlienMotorCurrents(RmsCurrent, MaxCurrent, MaxRegenCurrent, StallCurrent);
        }

        /// <summary>
        /// Rejects null and other types first, then compares the currents one by one through
        /// Double.IsNullableEqual, returning false on the first difference.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var typed = obj as AlienMotorCurrents;

            if (typed is null) return false;

            if (!Double.IsNullableEqual(RmsCurrent, typed.RmsCurrent)) return false;

            if (!Double.IsNullableEqual(MaxCurrent, typed.MaxCurrent)) return false;

            if (!Double.IsNullableEqual(MaxRegenCurrent, typed.MaxRegenCurrent)) return false;

            if (!Double.IsNullableEqual(StallCurrent, typed.StallCurrent)) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes the raw values of the same four currents that Equals compares.
            return HashCode.Combine(this.RmsCurrent, this.MaxCurrent, this.MaxRegenCurrent, this.StallCurrent);
        }
    }
}
