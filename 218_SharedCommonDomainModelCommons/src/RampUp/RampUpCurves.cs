/*
 * Bundles eight ramp-up and ramp-down curves (torque, time, power, and acceleration or
 * deceleration torque) as immutable references. It gives them member-wise value equality and
 * builds copies from each curve's own Clone. Equals and GetHashCode use the same eight curves, so
 * equal objects hash alike as long as the curve types keep Equals and GetHashCode consistent
 * themselves. Any curve may be null: Clone, Equals and GetHashCode all accept that.
 */
using Shared.Common.DomainModel.Commons.Curves;
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.RampUp
{
    public class RampUpCurves: EqualityComparerBase<RampUpCurves>, ICloneable<RampUpCurves>
    {
        /// <summary>
        /// Every parameter has the same type, so the compiler cannot catch two swapped arguments;
        /// the order here has to match the order used by Clone.
        /// </summary>
        public RampUpCurves(
            ICurve2DAccessor rampUpTorqueOverSpeed,
            ICurve2DAccessor rampDownTorqueOverSpeed,
            ICurve2DAccessor rampUpTimeOverSpeed,
            ICurve2DAccessor rampDownTimeOverSpeed,
            ICurve2DAccessor rampUpPowerOverTime,
            ICurve2DAccessor rampDownPowerOverTime,
            ICurve2DAccessor rampUpAccelerationTorqueOverSpeed,
            ICurve2DAccessor rampDownDecelerationTorqueOverSpeed)
        {
            RampUpTorqueOverSpeed = rampUpTorqueOverSpeed;
            RampDownTorqueOverSpeed = rampDownTorqueOverSpeed;
            RampUpTimeOverSpeed = rampUpTimeOverSpeed;
            RampDownTimeOverSpeed = rampDownTimeOverSpeed;
            RampUpPowerOverTime = rampUpPowerOverTime;
            RampDownPowerOverTime = rampDownPowerOverTime;
            RampUpAccelerationTorqueOverSpeed = rampUpAccelerationTorqueOverSpeed;
            RampDownDecelerationTorqueOverSpeed = rampDownDecelerationTorqueOverSpeed;
        }

        public RampUpCurves Clone()
        {
            // The null-conditional call keeps a null curve null in the copy instead of throwing.
            // Each non-null curve becomes whatever that curve's Clone returns, passed in
            // constructor order.
            return new RampUpCurves(RampUpTorqueOverSpeed?.Clone(), RampDownTorqueOverSpeed?.Clone(), RampUpTimeOverSpeed?.Clone(), RampDownTimeOverSpeed?.Clone(),
                                    RampUpPowerOverTime?.Clone(), RampDownPowerOverTime?.Clone(), RampUpAccelerationTorqueOverSpeed?.Clone(), RampDownDecelerationTorqueOverSpeed?.Clone());
        }

        public ICurve2DAccessor RampUpTorqueOverSpeed { get; }

        public ICurve2DAccessor RampDownTorqueOverSpeed { get; }

        public ICurve2DAccessor RampUpTimeOverSpeed { get; }

        public ICurve2DAccessor RampDownTimeOverSpeed { get; }

        public ICurve2DAccessor RampUpPowerOverTime { get; }

        public ICurve2DAccessor RampDownPowerOverTime { get; }

        public ICurve2DAccessor RampUpAccelerationTorqueOverSpeed { get; }

        public ICurve2DAccessor RampDownDecelerationTorqueOverSpeed { get; }

        public override bool Equals(object obj)
        {
            // The same instance is equal to itself without comparing the curves.
            if (ReferenceEquals(this, obj))
                return true;

            if (obj == null)
                return false;

            // Any object that is not a RampUpCurves is unequal; the pattern also binds item for
            // the checks below.
            if (!(obj is RampUpCurves item))
                return false;

            // EqualityComparer.Default treats two nulls as equal and one null as unequal;
            // otherwise it calls the curve's Equals. The first mismatch ends the comparison.
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampUpTorqueOverSpeed, item.RampUpTorqueOverSpeed))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampDownTorqueOverSpeed, item.RampDownTorqueOverSpeed))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampUpTimeOverSpeed, item.RampUpTimeOverSpeed))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampDownTimeOverSpeed, item.RampDownTimeOverSpeed))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampUpPowerOverTime, item.RampUpPowerOverTime))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampDownPowerOverTime, item.RampDownPowerOverTime))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampUpAccelerationTorqueOverSpeed, item.RampUpAccelerationTorqueOverSpeed))
            {
                return false;
            }

            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(RampDownDecelerationTorqueOverSpeed, item.RampDownDecelerationTorqueOverSpeed))
            {
                return false;
            }

            // All eight curves matched.
            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine accepts at most eight values, so this call is already at its limit;
            // a ninth curve would need a HashCode instance with Add, as RampupPowerDataOnMotor
            // uses.
            return HashCode.Combine(
                RampUpTorqueOverSpeed,
                RampDownTorqueOverSpeed,
                RampUpTimeOverSpeed,
                RampDownTimeOverSpeed,
                RampUpPowerOverTime,
                RampDownPowerOverTime,
                RampUpAccelerationTorqueOverSpeed,
                RampDownDecelerationTorqueOverSpeed);
        }
    }
}
