/*
 * Wraps an optional peak-load curve point in an immutable result whose equality and hash code
 * depend only on that point.
 */
namespace Shared.Motor.DomainModel.GearedMotor;

using System;
using System.Collections.Generic;
using Common.DomainModel.Commons;
using Common.DomainModel.Commons.Curves.DataClasses;

public class GearBoxDimensioningDetailResults : EqualityComparerBase<GearBoxDimensioningDetailResults>
{
    /// <summary>
    /// The point defaults to null, so calling this with no argument gives a result without a
    /// peak-load point.
    /// </summary>
    public GearBoxDimensioningDetailResults(CurvePoint2D peakLoadPoint = null)
    {
        PeakLoadPoint = peakLoadPoint;
    }

    public CurvePoint2D PeakLoadPoint { get; }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The default comparer treats two null points as equal and a null point as unequal to any
        // non-null one.
        return obj is GearBoxDimensioningDetailResults toCompare &&
               EqualityComparer<CurvePoint<CurvePoint2D>>.Default.Equals(PeakLoadPoint, toCompare.PeakLoadPoint);
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(EqualityComparer<CurvePoint2D>.Default.GetHashCode(PeakLoadPoint));
        return hashCode.ToHashCode();
    }
}
