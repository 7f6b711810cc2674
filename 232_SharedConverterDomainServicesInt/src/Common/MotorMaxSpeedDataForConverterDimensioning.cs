/*
 * Holds the maximum speed figures of a motor for converter dimensioning as read-only values. These
 * are a speed from load and braking, a limit with VPM and the _410V and _820V limits without it,
 * plus VPM and synchronous-motor flags. Clone copies every value into a new instance. Equality
 * compares the four nullable speeds with IsEqual and the two flags exactly.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;


namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class MotorMaxSpeedDataForConverterDimensioning : EqualityComparerBase<MotorMaxSpeedDataForConverterDimensioning>,
        ICloneable<MotorMaxSpeedDataForConverterDimensioning>
    {
        public double? MaxMotorSpeedFromLoadAndBraking { get; }
        public double? MaxMotorSpeedLimitWithVpm { get; }
        public double? MaxMotorSpeedLimitWithoutVpm_410V { get; }
        public double? MaxMotorSpeedLimitWithoutVpm_820V { get; }
        public bool MotorAllowsVpm { get; }
        public bool IsSynchMotor { get; }

        /// <summary>
        /// The constructor stores each argument unchanged; it makes no range or null checks, so any
        /// speed may be null.
        /// </summary>
        public MotorMaxSpeedDataForConverterDimensioning(double? maxMotorSpeedFromLoadAndBraking,
            double? maxMotorSpeedLimitWithVpm,
            double? maxMotorSpeedLimitWithoutVpm_410V,
            double? maxMotorSpeedLimitWithoutVpm_820V, bool motorAllowsVpm, bool isSynchMotor)
        {
            MaxMotorSpeedFromLoadAndBraking = maxMotorSpeedFromLoadAndBraking;
            MaxMotorSpeedLimitWithVpm = maxMotorSpeedLimitWithVpm;
            MaxMotorSpeedLimitWithoutVpm_410V = maxMotorSpeedLimitWithoutVpm_410V;
            MaxMotorSpeedLimitWithoutVpm_820V = maxMotorSpeedLimitWithoutVpm_820V;
            MotorAllowsVpm = motorAllowsVpm;
            IsSynchMotor = isSynchMotor;
        }

        /// <summary>
        /// All members are nullable doubles or bools, so passing them to the constructor gives a
        /// fully independent copy.
        /// </summary>
        public MotorMaxSpeedDataForConverterDimensioning Clone()
        {
            return new MotorMaxSpeedDataForConverterDimensioning(
                this.MaxMotorSpeedFromLoadAndBraking,
                this.MaxMotorSpeedLimitWithVpm,
                this.MaxMotorSpeedLimitWithoutVpm_410V,
                this.MaxMotorSpeedLimitWithoutVpm_820V,
                this.MotorAllowsVpm, this.IsSynchMotor);
        }

        public override bool Equals(object obj)
        {
            // Null and any other type compare unequal; the pattern match also supplies the typed
            // reference used below.
            if (obj is not MotorMaxSpeedDataForConverterDimensioning otherMaxSpeedData)
                return false;

            if (ReferenceEquals(this, otherMaxSpeedData))
                return true;

            // The four nullable speeds are compared with the IsEqual extension rather than ==, in
            // the order they are declared.
            if (!this.MaxMotorSpeedFromLoadAndBraking.IsEqual(
                    otherMaxSpeedData.MaxMotorSpeedFromLoadAndBraking))
                return false;

            if (!this.MaxMotorSpeedLimitWithVpm.IsEqual(
                    otherMaxSpeedData.MaxMotorSpeedLimitWithVpm))
                return false;

            if (!this.MaxMotorSpeedLimitWithoutVpm_410V.IsEqual(
                    otherMaxSpeedData.MaxMotorSpeedLimitWithoutVpm_410V))
                return false;

            if (!this.MaxMotorSpeedLimitWithoutVpm_820V.IsEqual(
                    otherMaxSpeedData.MaxMotorSpeedLimitWithoutVpm_820V))
                return false;

            // The static object.Equals boxes both bools; for bools this gives the same result as
            // ==.
            if (!Equals(this.MotorAllowsVpm, otherMaxSpeedData.MotorAllowsVpm))
                return false;

            if (!Equals(this.IsSynchMotor, otherMaxSpeedData.IsSynchMotor))
                return false;

            return true;
        }

        /// <summary>
        /// HashCode.Combine takes the same six values that Equals checks.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(
                this.MaxMotorSpeedFromLoadAndBraking,
                this.MaxMotorSpeedLimitWithVpm,
                this.MaxMotorSpeedLimitWithoutVpm_410V,
                this.MaxMotorSpeedLimitWithoutVpm_820V,
                this.MotorAllowsVpm, this.IsSynchMotor);
    }
}
