using System;
using System.Collections;
using System.Collections.Generic;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Ordered list of <see cref="IDataPoint"/>s (ascending X) with the ranges and extrema derived from it.
/// </summary>
[Serializable]
public abstract class DataPointCollectionBase : IEnumerable<IDataPoint>, IExtremaInfo
{
    protected readonly List<IDataPoint> points = new();

    private ValueRange rangeX = ValueRange.Empty;

    private ValueRange rangeY = ValueRange.Empty;

    protected DataPointCollectionBase(BoundaryOverflowMode boundaryOverflowMode)
    {
        BoundaryOverflowMode = boundaryOverflowMode;
    }

    public BoundaryOverflowMode BoundaryOverflowMode { get; }

    public int Count => points.Count;

    public IDataPoint this[int index] => points[index];

    /// <summary>
    /// Range of the X values; <see cref="ValueRange.Empty"/> without points.
    /// </summary>
    public ValueRange RangeX => rangeX;

    /// <summary>
    /// Range of the Y values; <see cref="ValueRange.Empty"/> without points.
    /// </summary>
    public ValueRange RangeY => rangeY;

    /// <summary>
    /// First point with the largest Y; null without points.
    /// </summary>
    public IDataPoint MaxMaximum
    {
        get
        {
            IDataPoint result = null;
            foreach (var point in points)
                if (result == null || point.Y > result.Y)
                    result = point;
            return result;
        }
    }

    /// <summary>
    /// First point with the smallest Y; null without points.
    /// </summary>
    public IDataPoint MinMinimum
    {
        get
        {
            IDataPoint result = null;
            foreach (var point in points)
                if (result == null || point.Y < result.Y)
                    result = point;
            return result;
        }
    }

    public void Add(IDataPoint dataPoint)
    {
        points.Add(dataPoint);
        rangeX.Include(dataPoint.X);
        rangeY.Include(dataPoint.Y);
    }

    /// <summary>
    /// Recomputes <see cref="RangeX"/> and <see cref="RangeY"/> after <see cref="points"/> was changed directly.
    /// </summary>
    protected void UpdateRanges()
    {
        rangeX = ValueRange.Empty;
        rangeY = ValueRange.Empty;
        foreach (var point in points)
        {
            rangeX.Include(point.X);
            rangeY.Include(point.Y);
        }
    }

    public IEnumerator<IDataPoint> GetEnumerator() => points.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public override string ToString() => string.Join(" ", points);
}
