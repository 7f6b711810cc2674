/*
 * Holds the currents a motor needs from a converter: effective, maximum, maximum regenerative,
 * stall and rated current, all nullable. Clone passes the same values to a new instance. Equality
 * compares the doubles with == and the stall current with Equals, not with the IsEqual comparison
 * used by other classes here.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class RequiredMotorCurrents : EqualityComparerBase<RequiredMotorCurrents>,
            ICloneable<RequiredMotorCurrents>
    {
        public double? EffectiveCurrent { get; }

        public double? MaxCurrent { get; }

        public double? MaxRegenerativeCurrent { get; }

        public SZDouble? MotorStallCurrent { get; }

        public double? MotorRatedCurrent { get; }

        /// <summary>
        /// The stall current is the fourth argument and the rated current the fifth; Clone passes
        /// them in the same order.
        /// </summary>
        public RequiredMotorCurrents(double? effectiveCurrent, double? maxCurrent,
            double? maxRegenerativeCurrent, SZDouble? motorStallCurrent, double? motorRatedCurrent)
        {
            EffectiveCurrent = effectiveCurrent;
            MaxCurrent = maxCurrent;
            MotorRatedCurrent = motorRatedCurrent;
            MaxRegenerativeCurrent = maxRegenerativeCurrent;
            MotorStallCurrent = motorStallCurrent;
        }

        public RequiredMotorCurrents Clone()
        {
            return new RequiredMotorCurrents(EffectiveCurrent, MaxCurrent, MaxRegenerativeCurrent,
                MotorStallCurrent, MotorRatedCurrent);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not RequiredMotorCurrents requiredMotorCurrents)
                return false;

            // For the nullable doubles, == is true when both are null or both hold equal values;
            // for example null == null is true, while null == 2.0 is false.
            return this.EffectiveCurrent == requiredMotorCurrents.EffectiveCurrent &&
                   this.MaxCurrent == requiredMotorCurrents.MaxCurrent &&
                   this.MaxRegenerativeCurrent == requiredMotorCurrents.MaxRegenerativeCurrent &&
                   this.MotorStallCurrent.Equals(requiredMotorCurrents.MotorStallCurrent) &&
                   this.MotorRatedCurrent == requiredMotorCurrents.MotorRatedCurrent;
        }

        /// <summary>
        /// The hash combines the same five values that Equals compares.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
                EffectiveCurrent, MaxCurrent,
                MaxRegenerativeCurrent, MotorStallCurrent,
                MotorRatedCurrent);
    }
}
