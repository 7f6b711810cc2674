/*
 * Holds four default factors as an immutable value that can be cloned and compared: a speed factor
 * and a torque factor, each for base load and for overload.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Double = Siemens.Sizer.Significance.Compare.Double;
using System;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems
{
  public class GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult : EqualityComparerBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>, ICloneable<GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult>
    {
        /// <summary>
        /// Values are stored unchecked. The service job passes 1.0 for all four when it cannot
        /// compute factors; otherwise it passes the same speed and torque factor for base load and
        /// for overload.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult(
            double baseLoadSpeedFactor,
            double baseLoadTorqueFactor,
            double overloadSpeedFactor,
            double overloadTorqueFactor)
        {
            BaseLoadSpeedFactor = baseLoadSpeedFactor;
            BaseLoadTorqueFactor = baseLoadTorqueFactor;
            OverloadSpeedFactor = overloadSpeedFactor;
            OverloadTorqueFactor = overloadTorqueFactor;
        }

        public double BaseLoadSpeedFactor { get; }

        public double BaseLoadTorqueFactor { get; }

        public double OverloadSpeedFactor { get; }

        public double OverloadTorqueFactor { get; }

        /// <summary>
        /// All members are doubles, so the clone shares nothing with the original.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult Clone() => new(
            BaseLoadSpeedFactor,
            BaseLoadTorqueFactor,
            OverloadSpeedFactor,
            OverloadTorqueFactor);

        //------------------------------ Equals ------------------------------------

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Rejects null and objects of other types before any factor is read.
            if (!(obj is GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult other))
            {
                return false;
            }

            // Each factor goes through the aliased Double.IsEqual helper rather than ==, and the
            // checks stop at the first unequal factor.
            if (!Double.IsEqual(BaseLoadSpeedFactor, other.BaseLoadSpeedFactor))
            {
                return false;
            }

            if (!Double.IsEqual(BaseLoadTorqueFactor, other.BaseLoadTorqueFactor))
            {
                return false;
            }

            if (!Double.IsEqual(OverloadSpeedFactor, other.OverloadSpeedFactor))
            {
                return false;
            }

            if (!Double.IsEqual(OverloadTorqueFactor, other.OverloadTorqueFactor))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the four factors in the same order in which Equals compares them.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
             BaseLoadSpeedFactor,
             BaseLoadTorqueFactor,
             OverloadSpeedFactor,
             OverloadTorqueFactor);
    }
}
