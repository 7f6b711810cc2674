/*
 * Holds the load points of a linear motor cycle together with extremes handed in by the caller:
 * the largest-force point and its index, the largest-velocity point and its index, the maximum
 * power, the minimum velocity and a standstill friction flag. None of these are recomputed here,
 * so the caller must keep them consistent with the list. IsPointInPause reads the list as circular
 * when checking neighbours. Clone copies every point, and Equals and GetHashCode cover all stored
 * values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor
{
    public class LinearLoadCycle4MaxValues : EqualityComparerBase<LinearLoadCycle4MaxValues>, ILoadCycle4MaxValues, ICloneable<LinearLoadCycle4MaxValues>
    {
        /// <summary>
        /// Arguments are stored as given, with no check that the indexes fall inside the list or
        /// that the extreme points belong to it; the force and velocity parameters become the
        /// WorkLoad and WorkSpeed properties.
        /// </summary>
        public LinearLoadCycle4MaxValues(IReadOnlyList<ILoadPoint4MaxValues> loadPoints4MaxValues, ILoadPoint4MaxValues absoluteMaxForcePoint, int index4MaxForcePoint, ILoadPoint4MaxValues absoluteMaxVelocityPoint, int index4MaxVelocityPoint, double maximumPower, double minimumVelocity, bool isFrictionAtStandStill)
        {
            LoadPoints4MaxValues = loadPoints4MaxValues;
            AbsoluteMaxWorkLoadPoint = absoluteMaxForcePoint;
            Index4MaxWorkLoadPoint = index4MaxForcePoint;
            AbsoluteMaxWorkSpeedPoint = absoluteMaxVelocityPoint;
            Index4MaxWorkSpeedPoint = index4MaxVelocityPoint;
            MaximumPower = maximumPower;
            MinimumWorkSpeed = minimumVelocity;
            IsFrictionAtStandStill = isFrictionAtStandStill;
        }

        public IReadOnlyList<ILoadPoint4MaxValues> LoadPoints4MaxValues { get; }

        public ILoadPoint4MaxValues AbsoluteMaxWorkLoadPoint { get; }

        public int Index4MaxWorkLoadPoint { get; }

        public ILoadPoint4MaxValues AbsoluteMaxWorkSpeedPoint { get; }

        public int Index4MaxWorkSpeedPoint { get; }

        public double MaximumPower { get; }

        public double MinimumWorkSpeed { get; }

        public bool IsFrictionAtStandStill { get; }

        /// <summary>
        /// No sorting or reducing happens here: callers get the stored list instance itself.
        /// </summary>
        public IReadOnlyList<ILoadPoint4MaxValues> GetSortedLoadPointsReducedByMinDistance()
        {
            return LoadPoints4MaxValues;
        }

        /// <summary>
        /// True only when the point and both neighbours have zero WorkSpeed per
        /// Compare.Double.IsEqual. The first and last points are neighbours of each other, e.g.
        /// with 5 points index 0 checks 4, 0 and 1, and index 4 checks 3, 4 and 0. With a single
        /// point both neighbours become index 0, so that point is checked against itself.
        /// </summary>
        public bool IsPointInPause(int index)
        {
            var indexBefore = index - 1;
            var indexNext = index + 1;
            if (index == 0)
            {
                indexBefore = LoadPoints4MaxValues.Count - 1;
            }

            if (index == LoadPoints4MaxValues.Count - 1)
            {
                indexNext = 0;
            }

            return Compare.Double.IsEqual(LoadPoints4MaxValues[indexBefore].WorkSpeed, 0d)
                   && Compare.Double.IsEqual(LoadPoints4MaxValues[index].WorkSpeed, 0d)
                   && Compare.Double.IsEqual(LoadPoints4MaxValues[indexNext].WorkSpeed, 0d);
        }

        public LinearLoadCycle4MaxValues Clone()
        {
            // Every point is cloned into a new list, and the two extreme points are cloned
            // separately, so in the copy they are distinct objects from the list entries even if
            // they were the same instance in the original.
            var points = new List<ILoadPoint4MaxValues>(LoadPoints4MaxValues.Count);
            foreach (var p in LoadPoints4MaxValues)
            {
                points.Add(p.Clone());
            }

            return new LinearLoadCycle4MaxValues(points, AbsoluteMaxWorkLoadPoint.Clone(), Index4MaxWorkLoadPoint, AbsoluteMaxWorkSpeedPoint.Clone(), Index4MaxWorkSpeedPoint, MaximumPower, MinimumWorkSpeed, IsFrictionAtStandStill);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as LinearLoadCycle4MaxValues;
            if (other == null)
            {
                return false;
            }

            // Point lists go through SequenceEqualSafe; the extreme points are then compared with
            // EqualityComparer.Default, which calls their own Equals and treats two nulls as
            // equal.
            if (!LoadPoints4MaxValues.SequenceEqualSafe(other.LoadPoints4MaxValues))
            {
                return false;
            }

            if (!EqualityComparer<ILoadPoint4MaxValues>.Default.Equals(AbsoluteMaxWorkLoadPoint, other.AbsoluteMaxWorkLoadPoint))
            {
                return false;
            }

            if (Index4MaxWorkLoadPoint != other.Index4MaxWorkLoadPoint)
            {
                return false;
            }

            if (!EqualityComparer<ILoadPoint4MaxValues>.Default.Equals(AbsoluteMaxWorkSpeedPoint, other.AbsoluteMaxWorkSpeedPoint))
            {
                return false;
            }

            if (Index4MaxWorkSpeedPoint != other.Index4MaxWorkSpeedPoint)
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MaximumPower, other.MaximumPower))
            {
                return false;
            }

            if (!Compare.Double.IsEqual(MinimumWorkSpeed, other.MinimumWorkSpeed))
            {
                return false;
            }

            if (IsFrictionAtStandStill != other.IsFrictionAtStandStill)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Point hashes are added rather than combined, so the sum is the same whatever the
            // order of the points; int addition wraps on overflow in the default unchecked
            // context.
            int sumOfPointsHash = 0;
            foreach (var point in LoadPoints4MaxValues)
            {
                sumOfPointsHash += point.GetHashCode();
            }

            // The casts require both extreme points to be LinearLoadPoint4MaxValues or null; any
            // other ILoadPoint4MaxValues implementation makes the cast throw InvalidCastException.
            return HashCode.Combine(
                sumOfPointsHash,
                (LinearLoadPoint4MaxValues)AbsoluteMaxWorkLoadPoint,
                Index4MaxWorkLoadPoint,
                (LinearLoadPoint4MaxValues)AbsoluteMaxWorkSpeedPoint,
                Index4MaxWorkSpeedPoint,
                MaximumPower,
                MinimumWorkSpeed,
                IsFrictionAtStandStill);
        }
    }
}
