/*
 * Holds four optional operating-point values from a motor dimensioning result and derives the
 * workload used for a maximum-workload check. The four values are fixed by the constructor, and
 * Clone and equality use them. The derived property is recomputed on each read and is excluded
 * from Equals and GetHashCode.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.AlienMotor.DimensioningResults
{
    public class AlienMotorOperatingPoints : EqualityComparerBase<AlienMotorOperatingPoints>, ICloneable<AlienMotorOperatingPoints>
    {
        public AlienMotorOperatingPoints(double? baseLoadPoint, double? overloadPoint, double? maxFrequency, double? maxWorkSpeed)
        {
            BaseLoadPoint = baseLoadPoint;
            OverloadPoint = overloadPoint;
            MaxFrequency = maxFrequency;
            MaxWorkSpeed = maxWorkSpeed;
        }

        public double? BaseLoadPoint { get; }

        public double? OverloadPoint { get; }

        public double? MaxFrequency { get; }

        public double? MaxWorkSpeed { get; }

        /// <summary>
        /// Null only when both load points are null; otherwise the larger one wins, with a missing
        /// point read as 0. For example, base 0.8 and overload 1.3 give 1.3, and base 0.8 with no
        /// overload gives 0.8.
        /// </summary>
        public double? RelevantWorkLoad4MaxWorkLoadCheck => (BaseLoadPoint ?? OverloadPoint) != null ? Math.Max(BaseLoadPoint.GetValueOrDefault(), OverloadPoint.GetValueOrDefault()) : (double?) null;

        public AlienMotorOperatingPoints Clone()
        {
            return new AlienMotorOperatingPoints(BaseLoadPoint, OverloadPoint, MaxFrequency, MaxWorkSpeed);
        }

        /// <summary>
        /// Compares the four stored values through Double.IsNullableEqual and stops at the first
        /// mismatch.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var typed = obj as AlienMotorOperatingPoints;
            if (typed is null) return false;
            if (!Double.IsNullableEqual(BaseLoadPoint, typed.BaseLoadPoint)) return false;
            if (!Double.IsNullableEqual(OverloadPoint, typed.OverloadPoint)) return false;
            if (!Double.IsNullableEqual(MaxFrequency, typed.MaxFrequency)) return false;
            if (!Double.IsNullableEqual(MaxWorkSpeed, typed.MaxWorkSpeed)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.BaseLoadPoint, this.OverloadPoint, this.MaxFrequency, this.MaxWorkSpeed);
        }
    }
}
