/*
 * Extends the required motor currents with three things converter dimensioning also needs: a flag
 * for a failed current calculation, the sampled current course and a separate maximum regenerative
 * current from the brake. Three constructors cover a full result, a result with only stall and
 * rated current, and a bare error flag with every current null. Clone and Equals build on the base
 * class members and add the three extra ones.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class MotorCurrentsForConverterDimensioning : RequiredMotorCurrents, ICloneable<MotorCurrentsForConverterDimensioning>
    {
        public bool CurrentCalculationErrorOccurred { get; }

        public CurrentCourse CurrentCourse { get; }

        /// <summary>
        /// Repeated prop mainly for SCM products, if any changes made, careful if you change MaxRegenerativeCurrentFromBrake or remove it
        /// </summary>
        public double? MaxRegenerativeCurrentFromBrake { get; }

        /// <summary>
        /// Full form: the first three currents and the two motor values go to the base constructor,
        /// while the brake current, course and flag are kept here; note the brake current is the
        /// fourth argument, between the base currents.
        /// </summary>
        public MotorCurrentsForConverterDimensioning(double? effectiveCurrent, double? maxCurrent, double? maxRegenerativeCurrent,
            double? maxRegenerativeCurrentFromBrake, SZDouble? motorStallCurrent, double? motorRatedCurrent, CurrentCourse currentCourse, bool currentCalculationErrorOccurred)
            : base(effectiveCurrent, maxCurrent, maxRegenerativeCurrent, motorStallCurrent, motorRatedCurrent)
        {
            CurrentCourse = currentCourse;
            CurrentCalculationErrorOccurred = currentCalculationErrorOccurred;
            MaxRegenerativeCurrentFromBrake = maxRegenerativeCurrentFromBrake;
        }

        /// <remarks>Used for PM240-2, no effective current is available</remarks>
        public MotorCurrentsForConverterDimensioning(SZDouble? motorStallCurrent, double? motorRatedCurrent, bool currentCalculationErrorOccurred)
            : base(null, null, null, motorStallCurrent, motorRatedCurrent)
        {
            CurrentCourse = null;
            CurrentCalculationErrorOccurred = currentCalculationErrorOccurred;
            MaxRegenerativeCurrentFromBrake = null;
        }

        /// <summary>
        /// Leaves every current, the course and the brake current null, so only the error flag
        /// carries information.
        /// </summary>
        public MotorCurrentsForConverterDimensioning(bool currentCalculationErrorOccurred)
            : base(null, null, null, null, null)
        {
            CurrentCourse = null;
            CurrentCalculationErrorOccurred = currentCalculationErrorOccurred;
            MaxRegenerativeCurrentFromBrake = null;
        }

        /// <summary>
        /// Declared with new, so it hides the base Clone instead of overriding it: a call through a
        /// RequiredMotorCurrents reference runs the base version, not this one.
        /// </summary>
        public new MotorCurrentsForConverterDimensioning Clone()
        {
            return new MotorCurrentsForConverterDimensioning(EffectiveCurrent, MaxCurrent, MaxRegenerativeCurrent,
                MaxRegenerativeCurrentFromBrake,
                MotorStallCurrent, MotorRatedCurrent, CurrentCourse?.Clone(), CurrentCalculationErrorOccurred);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // The brake current uses the lifted == on double?, so two nulls are equal, a null and
            // a value are not, and two values must match exactly; the course goes through
            // ObjectExtensions.ObjectsEqual.
            return obj is MotorCurrentsForConverterDimensioning m
                   && base.Equals(m)
                   && MaxRegenerativeCurrentFromBrake == m.MaxRegenerativeCurrentFromBrake
                   && ObjectExtensions.ObjectsEqual(CurrentCourse, m.CurrentCourse)
                   && CurrentCalculationErrorOccurred == m.CurrentCalculationErrorOccurred;
        }

        public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), MaxRegenerativeCurrentFromBrake,
            CurrentCourse, CurrentCalculationErrorOccurred);
    }
}
