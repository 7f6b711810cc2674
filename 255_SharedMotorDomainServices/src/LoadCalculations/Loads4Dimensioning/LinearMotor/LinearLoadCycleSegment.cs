/*
 * Holds one segment of a linear load cycle: average velocity, effective force, average
 * acceleration and whether the force is off, all fixed at construction. Clone returns a new
 * segment with the same four values, for typed callers and through the interface. Equals compares
 * the three doubles through Compare.Double.IsEqual and the flag exactly, and GetHashCode combines
 * the same four values.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LinearLoadCycleSegment : EqualityComparerBase<LinearLoadCycleSegment>, ILoadCycleSegment, ICloneable<LinearLoadCycleSegment>
    {
        /// <summary>
        /// Parameter names map to the interface names: velocity becomes AverageWorkSpeed, force
        /// becomes EffectiveWorkLoad and isForceOff becomes IsWorkLoadOff.
        /// </summary>
        public LinearLoadCycleSegment(double averageVelocity, double effectiveForce, double averageAcceleration, bool isForceOff)
        {
            AverageWorkSpeed = averageVelocity;
            EffectiveWorkLoad = effectiveForce;
            AverageAcceleration = averageAcceleration;
            IsWorkLoadOff = isForceOff;
        }

        public double AverageWorkSpeed { get; }
        public double EffectiveWorkLoad { get; }
        public double AverageAcceleration { get; }
        public bool IsWorkLoadOff { get; }

        public LinearLoadCycleSegment Clone()
        {
            return new LinearLoadCycleSegment(AverageWorkSpeed, EffectiveWorkLoad, AverageAcceleration, IsWorkLoadOff);
        }

        /// <summary>
        /// Explicit interface implementation, so a caller holding ILoadCycleSegment gets a copy
        /// while typed callers get a LinearLoadCycleSegment.
        /// </summary>
        ILoadCycleSegment ICloneable<ILoadCycleSegment>.Clone() => Clone();

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as LinearLoadCycleSegment;
            if (other == null)
            {
                return false;
            }

            if (!Compare.Double.IsEqual(AverageWorkSpeed, other.AverageWorkSpeed))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(EffectiveWorkLoad, other.EffectiveWorkLoad))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(AverageAcceleration, other.AverageAcceleration))
            {
                return false;
            }

            if (IsWorkLoadOff != other.IsWorkLoadOff)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(AverageWorkSpeed, EffectiveWorkLoad, AverageAcceleration, IsWorkLoadOff);
        }
    }
}
