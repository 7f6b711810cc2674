using System;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Collection of <see cref="IDataPoint"/>s read as a curve linear between its points and undefined (NaN)
/// outside their X range.
/// </summary>
[Serializable]
public class DataPointCollection : DataPointCollectionBase
{
    public DataPointCollection()
        : base(BoundaryOverflowMode.BoundedLeftAndRight)
    {
    }

    /// <summary>
    /// Takes the given points in their order; null gives an empty collection.
    /// </summary>
    public DataPointCollection(IEnumerable<IDataPoint> points)
        : this()
    {
        if (points != null)
            this.points.AddRange(points);
        UpdateRanges();
    }

    /// <summary>
    /// Gets a flag whether the points do not give one Y per X: an X below its predecessor's or a repeated X with
    /// another Y.
    /// </summary>
    public bool IsAmbiguous
    {
        get
        {
            for (var i = 1; i < points.Count; i++)
            {
                if (points[i].X < points[i - 1].X || (points[i].X == points[i - 1].X && points[i].Y != points[i - 1].Y))
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Removes every point whose X equals the X of the point kept before it.
    /// </summary>
    public void CleanDuplicates()
    {
        for (var i = points.Count - 1; i > 0; i--)
        {
            if (points[i].X == points[i - 1].X)
                points.RemoveAt(i);
        }

        UpdateRanges();
    }

    /// <summary>
    /// Y at <paramref name="x"/>, linear between the neighbouring points; NaN outside the X range.
    /// </summary>
    public double Interpolate(double x)
    {
        if (points.Count == 0 || !RangeX.Contains(x))
            return double.NaN;

        // last point with X <= x
        int low = 0, high = points.Count - 1;
        while (low < high)
        {
            var mid = (low + high + 1) / 2;
            if (points[mid].X <= x)
                low = mid;
            else
                high = mid - 1;
        }

        var left = points[low];
        if (left.X == x || low == points.Count - 1)
            return left.Y;

        var right = points[low + 1];
        return left.Y + (right.Y - left.Y) * (x - left.X) / (right.X - left.X);
    }
}
