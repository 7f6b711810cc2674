/*
 * Bundles a motor's ratings and limits, any of which may be absent, with a continuous and a
 * maximum curve, as an immutable value. Clone copies the ratings and clones each curve that is
 * present. Equals compares the seven ratings through Compare.Double.IsEqual and then the two
 * curves through their default comparer, and GetHashCode mixes the same nine members in the same
 * order. A new member has to be added to the constructor, Clone, Equals and GetHashCode to keep
 * them consistent.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Collections.Generic;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.Interfaces
{
    public class IntegratedMotorData : EqualityComparerBase<IntegratedMotorData>, ICloneable<IntegratedMotorData>
    {
        public SZDouble? RatedPower { get; }
        public SZDouble? RatedTorque { get; }
        public SZDouble? MaxTorque { get; }
        public SZDouble? RatedSpeed { get; }
        public SZDouble? MaxSpeed { get; }
        public SZDouble? RatedCurrent { get; }
        public SZDouble? MaxCurrent { get; }
        /// <summary>
        /// Curves are held by reference through this accessor interface; only Clone creates
        /// separate curve objects.
        /// </summary>
        public ICurve2DAccessor ContinuousCurve { get; }
        public ICurve2DAccessor MaxCurve { get; }

        /// <summary>
        /// Every argument is stored as given; nulls are allowed for both ratings and curves, and no
        /// range checks are made.
        /// </summary>
        public IntegratedMotorData(
            SZDouble? ratedPower,
            SZDouble? ratedTorque,
            SZDouble? maxTorque,
            SZDouble? ratedSpeed,
            SZDouble? maxSpeed,
            SZDouble? ratedCurrent,
            SZDouble? maxCurrent,
            ICurve2DAccessor continuousCurve,
            ICurve2DAccessor maxCurve)
        {
            RatedPower = ratedPower;
            RatedTorque = ratedTorque;
            MaxTorque = maxTorque;
            RatedSpeed = ratedSpeed;
            MaxSpeed = maxSpeed;
            RatedCurrent = ratedCurrent;
            MaxCurrent = maxCurrent;
            ContinuousCurve = continuousCurve;
            MaxCurve = maxCurve;
        }

        public IntegratedMotorData Clone()
        {
            // Ratings are passed on as they are, while each curve is cloned; a null curve stays
            // null through the ?. operator.
            return new IntegratedMotorData(
                RatedPower,
                RatedTorque,
                MaxTorque,
                RatedSpeed,
                MaxSpeed,
                RatedCurrent,
                MaxCurrent,
                ContinuousCurve?.Clone(),
                MaxCurve?.Clone()
            );
        }

        public override bool Equals(object obj)
        {
            // ReferenceEquals shortcut
            if (ReferenceEquals(this, obj))
                return true;

            // Type check
            if (!(obj is IntegratedMotorData other))
                return false;

            // Direct numeric comparisons
            if (!Compare.Double.IsEqual(RatedPower, other.RatedPower))
                return false;
            if (!Compare.Double.IsEqual(RatedTorque, other.RatedTorque))
                return false;
            if (!Compare.Double.IsEqual(MaxTorque, other.MaxTorque))
                return false;
            if (!Compare.Double.IsEqual(RatedSpeed, other.RatedSpeed))
                return false;
            if (!Compare.Double.IsEqual(MaxSpeed, other.MaxSpeed))
                return false;
            if (!Compare.Double.IsEqual(RatedCurrent, other.RatedCurrent))
                return false;
            if (!Compare.Double.IsEqual(MaxCurrent, other.MaxCurrent))
                return false;

            // Curve equality comparisons - need implementation of Equals in curve classes, otherwise
            // they will only be compared by reference
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(ContinuousCurve, other.ContinuousCurve))
                return false;
            if (!EqualityComparer<ICurve2DAccessor>.Default.Equals(MaxCurve, other.MaxCurve))
                return false;

            // If all data points are equal, consider objects equal
            return true;
        }

        public override int GetHashCode()
        {
            // Ratings and curves are added in the order that Equals checks them; a null curve or
            // an absent rating adds 0 to the hash.
            var hash = new HashCode();

            hash.Add(RatedPower);
            hash.Add(RatedTorque);
            hash.Add(MaxTorque);
            hash.Add(RatedSpeed);
            hash.Add(MaxSpeed);
            hash.Add(RatedCurrent);
            hash.Add(MaxCurrent);
            // Curve hashes come from the curve objects' own GetHashCode, which matches the default
            // comparer used for the curves in Equals.
            hash.Add(ContinuousCurve);
            hash.Add(MaxCurve);

            return hash.ToHashCode();
        }
    }
}
