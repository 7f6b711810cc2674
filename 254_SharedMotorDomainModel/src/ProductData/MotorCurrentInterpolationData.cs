/*
 * Holds an immutable description of how motor current is interpolated from torque: two
 * torque/current point pairs plus an interpolation type, all optional. Equality compares the four
 * numeric values through the Compare.Double.IsNullableEqual helper rather than with ==, and
 * compares the interpolation type directly.
 */
using Siemens.Sizer.Significance;
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainModel.ProductData
{
    public class MotorCurrentInterpolationData : EqualityComparerBase<MotorCurrentInterpolationData>
    {
        /// <summary>
        /// Stores each argument as given, nulls included, with no validation or ordering of the two
        /// points.
        /// </summary>
        public MotorCurrentInterpolationData(SZDouble? torquePoint1, SZDouble? currentPoint1, SZDouble? torquePoint2, SZDouble? currentPoint2, CurrentInterpolationType? interpolationType)
        {
            TorquePoint1 = torquePoint1;
            CurrentPoint1 = currentPoint1;
            TorquePoint2 = torquePoint2;
            CurrentPoint2 = currentPoint2;
            InterpolationType = interpolationType;
        }


        public SZDouble? TorquePoint1 { get; }
        public SZDouble? CurrentPoint1 { get; }
        public SZDouble? TorquePoint2 { get; }
        public SZDouble? CurrentPoint2 { get; }
        public CurrentInterpolationType? InterpolationType { get; }


        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // A reference match returns true before any field is compared.
            if ((object)this == obj)
            {
                return true;
            }

            // The `is` pattern also accepts instances of derived types, so only the five members
            // below decide equality.
            if (!(obj is MotorCurrentInterpolationData dataToCompare))
            {
                return false;
            }

            //TorquePoint1
            if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(TorquePoint1, dataToCompare.TorquePoint1))
            {
                return false;
            }

            //CurrentPoint1
            if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(CurrentPoint1, dataToCompare.CurrentPoint1))
            {
                return false;
            }

            //TorquePoint2
            if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(TorquePoint2, dataToCompare.TorquePoint2))
            {
                return false;
            }

            //CurrentPoint2
            if (!Siemens.Sizer.Significance.Compare.Double.IsNullableEqual(CurrentPoint2, dataToCompare.CurrentPoint2))
            {
                return false;
            }

            //InterpolationType
            if (InterpolationType != dataToCompare.InterpolationType)
            {
                // Nullable enum comparison treats two nulls as equal and a null as different from
                // any set value.
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the raw stored values, nulls included, in the same member order that Equals
            // checks.
            return HashCode.Combine(TorquePoint1, CurrentPoint1, TorquePoint2, CurrentPoint2, InterpolationType);
        }
    }
}
