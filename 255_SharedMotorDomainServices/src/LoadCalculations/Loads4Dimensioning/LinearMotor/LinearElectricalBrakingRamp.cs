/*
 * Holds one braking ramp for a linear motor: a braking force, a velocity and a deceleration, all
 * fixed at construction, plus a peak power derived from force and velocity. Equality checks the
 * three stored values through Compare.Double.IsEqual. GetDividedElectricalBrakingRampData builds a
 * new ramp with the force scaled by a ratio and the other two values unchanged.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LinearElectricalBrakingRamp : EqualityComparerBase<LinearElectricalBrakingRamp>, IElectricalBrakingRamp, ICloneable<LinearElectricalBrakingRamp>
    {
        public LinearElectricalBrakingRamp(double brakingForce, double velocity, double deceleration)
        {
            BrakingLoad = brakingForce;
            LoadSpeed = velocity;
            Deceleration = deceleration;
        }

        public double BrakingLoad { get; }

        public double LoadSpeed { get; }

        public double Deceleration { get; }

        /// <summary>
        /// Recomputed on each read from the stored values, e.g. force 1200 and velocity 100 give
        /// 1200 × 100 / 60000 = 2.
        /// </summary>
        public double PeakPower => BrakingLoad * LoadSpeed / 60000d;

        public LinearElectricalBrakingRamp Clone()
        {
            return new LinearElectricalBrakingRamp(BrakingLoad, LoadSpeed, Deceleration);
        }

        /// <summary>
        /// Explicit interface implementation, so callers holding the interface still get a full
        /// copy built by the typed Clone.
        /// </summary>
        IElectricalBrakingRamp ICloneable<IElectricalBrakingRamp>.Clone() => Clone();

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as LinearElectricalBrakingRamp;
            if (other == null)
            {
                return false;
            }

            // Fields are compared through Compare.Double.IsEqual rather than ==, so equality
            // follows that comparison's rule for doubles.
            if (!Compare.Double.IsEqual(BrakingLoad, other.BrakingLoad))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(LoadSpeed, other.LoadSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(Deceleration, other.Deceleration))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(BrakingLoad, LoadSpeed, Deceleration, PeakPower);
        }

        public IElectricalBrakingRamp GetDividedElectricalBrakingRampData(double maxLoadRatio)
        {
            // Only the force is scaled, e.g. ratio 0.5 on force 1200 gives 600 while velocity and
            // deceleration stay the same, so PeakPower of the result halves as well.
            return new LinearElectricalBrakingRamp(BrakingLoad * maxLoadRatio, LoadSpeed, Deceleration);
        }
    }
}
