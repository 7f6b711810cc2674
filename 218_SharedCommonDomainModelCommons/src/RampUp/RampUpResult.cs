/*
 * Carries the outcome of a ramp up calculation as an immutable object: scalar times, speed,
 * inertias and peak powers, plus curve, limit and error objects for the motor side and the gearbox
 * output side. Clone copies the scalars and clones each nested object. Equals compares the scalars
 * with a significance tolerance and the nested objects with their own Equals, while the hash uses
 * only part of the members.
 */
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    /// <summary>
    /// Result of a ramp up calculation: ramp times, speed, inertias, peak powers, the curves and limits at
    /// the motor and at the gearbox output, and the error info.
    /// </summary>
    public class RampUpResult : EqualityComparerBase<RampUpResult>, ICloneable<RampUpResult>
    {
        public RampUpResult(
            double? totalRampUpTime,
            double? totalRampDownTime,
            double maxRampUpSpeed,
            double internalInertia,
            double externalInertia,
            double? maxPowerRampUp,
            double? maxPowerRampDown,
            double? maxInfeedPowerRampUp,
            double? maxInfeedPowerRampDown,
            RampUpCurves rampUpCurvesAtMotor,
            RampUpLimits rampUpLimitsAtMotor,
            RampUpCurves rampUpCurvesAtGearboxOutput,
            RampUpLimits rampUpLimitsAtGearboxOutput,
            RampUpResultErrorInfo rampUpResultErrorInfo)
        {
            TotalRampUpTime = totalRampUpTime;
            TotalRampDownTime = totalRampDownTime;
            MaxRampUpSpeed = maxRampUpSpeed;
            InternalInertia = internalInertia;
            ExternalInertia = externalInertia;
            MaxPowerRampUp = maxPowerRampUp;
            MaxPowerRampDown = maxPowerRampDown;
            MaxInfeedPowerRampUp = maxInfeedPowerRampUp;
            MaxInfeedPowerRampDown = maxInfeedPowerRampDown;
            RampUpCurvesAtMotor = rampUpCurvesAtMotor;
            RampUpLimitsAtMotor = rampUpLimitsAtMotor;
            RampUpCurvesAtGearboxOutput = rampUpCurvesAtGearboxOutput;
            RampUpLimitsAtGearboxOutput = rampUpLimitsAtGearboxOutput;
            RampUpResultErrorInfo = rampUpResultErrorInfo;
        }

        public double? TotalRampUpTime { get; }
        public double? TotalRampDownTime { get; }
        public double MaxRampUpSpeed { get; }
        public double InternalInertia { get; }
        public double ExternalInertia { get; }
        public double? MaxPowerRampUp { get; }
        public double? MaxPowerRampDown { get; }
        public double? MaxInfeedPowerRampUp { get; }
        public double? MaxInfeedPowerRampDown { get; }
        public RampUpCurves RampUpCurvesAtMotor { get; }
        public RampUpLimits RampUpLimitsAtMotor { get; }
        public RampUpCurves RampUpCurvesAtGearboxOutput { get; }
        public RampUpLimits RampUpLimitsAtGearboxOutput { get; }
        public RampUpResultErrorInfo RampUpResultErrorInfo { get; }

        /// <summary>
        /// Each nested object is cloned through ?., so a null curve, limit or error info stays null
        /// in the copy instead of throwing.
        /// </summary>
        public RampUpResult Clone() => new(TotalRampUpTime, TotalRampDownTime, MaxRampUpSpeed, InternalInertia, ExternalInertia,
            MaxPowerRampUp, MaxPowerRampDown, MaxInfeedPowerRampUp, MaxInfeedPowerRampDown,
            RampUpCurvesAtMotor?.Clone(), RampUpLimitsAtMotor?.Clone(), RampUpCurvesAtGearboxOutput?.Clone(),
            RampUpLimitsAtGearboxOutput?.Clone(), RampUpResultErrorInfo?.Clone());

        /// <summary>
        /// The reference check returns early for the same instance, before any of the tolerance
        /// comparisons run.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            // Nullable values go through IsNullableEqual and plain ones through IsEqual. The
            // nested objects go through the static object.Equals, which treats two nulls as equal
            // and a single null as unequal before calling the member's own Equals.
            return obj is RampUpResult other
                && Double.IsNullableEqual(TotalRampUpTime, other.TotalRampUpTime)
                && Double.IsNullableEqual(TotalRampDownTime, other.TotalRampDownTime)
                && Double.IsEqual(MaxRampUpSpeed, other.MaxRampUpSpeed)
                && Double.IsEqual(InternalInertia, other.InternalInertia)
                && Double.IsEqual(ExternalInertia, other.ExternalInertia)
                && Double.IsNullableEqual(MaxPowerRampUp, other.MaxPowerRampUp)
                && Double.IsNullableEqual(MaxPowerRampDown, other.MaxPowerRampDown)
                && Double.IsNullableEqual(MaxInfeedPowerRampUp, other.MaxInfeedPowerRampUp)
                && Double.IsNullableEqual(MaxInfeedPowerRampDown, other.MaxInfeedPowerRampDown)
                && Equals(RampUpCurvesAtMotor, other.RampUpCurvesAtMotor)
                && Equals(RampUpLimitsAtMotor, other.RampUpLimitsAtMotor)
                && Equals(RampUpCurvesAtGearboxOutput, other.RampUpCurvesAtGearboxOutput)
                && Equals(RampUpLimitsAtGearboxOutput, other.RampUpLimitsAtGearboxOutput)
                && Equals(RampUpResultErrorInfo, other.RampUpResultErrorInfo);
        }

        /// <summary>
        /// The curves and limits are left out of the hash, so results that differ only in them
        /// share a hash code and are told apart by Equals.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(TotalRampUpTime, TotalRampDownTime, MaxRampUpSpeed,
            InternalInertia, ExternalInertia, RampUpResultErrorInfo);
    }
}
