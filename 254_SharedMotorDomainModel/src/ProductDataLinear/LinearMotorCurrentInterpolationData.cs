/*
 * Stores two force/current points of a linear motor and an interpolation type as an immutable
 * value with equality. Equals compares the four doubles with the IsEqual extension and the type
 * exactly. GetHashCode combines the raw values with HashCode.Combine.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;

namespace Shared.Motor.DomainModel.ProductDataLinear
{
    public class LinearMotorCurrentInterpolationData : EqualityComparerBase<LinearMotorCurrentInterpolationData>
    {
        /// <summary>
        /// Values are stored without checks, so any doubles are accepted, including two equal force
        /// points.
        /// </summary>
        public LinearMotorCurrentInterpolationData(
            double forcePoint1,
            double currentPoint1,
            double forcePoint2,
            double currentPoint2,
            CurrentInterpolationType interpolationType)
        {
            ForcePoint1 = forcePoint1;
            CurrentPoint1 = currentPoint1;
            ForcePoint2 = forcePoint2;
            CurrentPoint2 = currentPoint2;
            InterpolationType = interpolationType;
        }

        /// <summary>
        /// ForcePoint1 pairs with CurrentPoint1, and ForcePoint2 with CurrentPoint2, giving the two
        /// points.
        /// </summary>
        public double ForcePoint1 { get; }

        public double CurrentPoint1 { get; }

        public double ForcePoint2 { get; }

        public double CurrentPoint2 { get; }

        public CurrentInterpolationType InterpolationType { get; }

        public override bool Equals(object obj)
        {
            // A null argument is rejected before the reference check, so Equals(null) is false.
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not LinearMotorCurrentInterpolationData other)
            {
                return false;
            }

            // Doubles go through the IsEqual extension from the Significance compare library
            // rather than ==, in point order, stopping at the first mismatch.
            if (!ForcePoint1.IsEqual(other.ForcePoint1))
            {
                return false;
            }

            if (!CurrentPoint1.IsEqual(other.CurrentPoint1))
            {
                return false;
            }

            if (!ForcePoint2.IsEqual(other.ForcePoint2))
            {
                return false;
            }

            if (!CurrentPoint2.IsEqual(other.CurrentPoint2))
            {
                return false;
            }

            // The enum must match exactly, even when all four points compare equal.
            if (InterpolationType != other.InterpolationType)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // HashCode.Combine mixes the five members in this order.
            return HashCode.Combine(
                ForcePoint1,
                CurrentPoint1,
                ForcePoint2,
                CurrentPoint2,
                InterpolationType);
        }
    }
}
