using System;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

/// <summary>
/// Collection of <see cref="IDataPoint"/>s with all functionality for a staircase-like shaped collection
/// </summary>
[Serializable]
public class DataPointCollectionStaircaseShaped
    : DataPointCollectionBase
{
    /// <summary>
    /// Chooses which neighbouring step supplies the Y value between two points. It is set only in
    /// the constructor.
    /// </summary>
    private readonly SelectionMode selectionMode;

    /// <summary>
    /// boundaryOverflowMode is passed to the base unchanged and is not read in this class.
    /// </summary>
    public DataPointCollectionStaircaseShaped(BoundaryOverflowMode boundaryOverflowMode, SelectionMode selectionMode)
        : base(boundaryOverflowMode)
    {
        this.selectionMode = selectionMode;
    }

    /// <summary>
    /// Provides an intersection for a staircase-shaped collection of <see cref="IDataPoint"/>s in Y-direction on a given X.
    /// </summary>
    /// <param name="atX">X-value at which the collection curve is intersected.</param>
    /// <returns>A y-value, intersecting the collection curve</returns>
    public double Intersect(double atX)
    {
        // atX is not in the X range of my data points, return NaN
        if (!RangeX.Contains(atX))
            return double.NaN;

        // initialize previous and current data point
        var currentDataPoint = points[0];
        // Previous starts at the first point, so the left-edge check and the loop's first pair
        // both use points[0].
        var previousDataPoint = currentDataPoint;

        // independent of the number of points the first and last points are needed. 
        // Accessing them throws an exception if the number of points is zero
        var firstDataPoint = points.Last();

        // for only one point the y-coordinate will be same for every x
        if (points.Count == 1)
            return currentDataPoint.Y;

        // The most left point is interesting for special cases:
        //       ~B~~C~     The most left point is the intersection for X-values,
        // d~A~~          ~D lower than its x-value and higher than the second most
        //  |             |  left
        //     ~~~~~~~~~~~  ~~~ ~~~~~~~~~~~~
        if (atX < previousDataPoint.X)
            return previousDataPoint.Y;

        // The most right point is interesting for special cases:
        // d~A~~          ~D The most right point is the intersection for X-values
        //  |             |  higher than its x-value. 
        //     ~~~~~~~~~~~  ~~~
        if (atX > firstDataPoint.X)
            return firstDataPoint.Y;

        // The second most left point and all other points are interesting for determination of the intersection depending on the mode
        // Then for special cases jump downwards to the y-values of points in between the two points. This makes sense as of the staircase shape.
        // d~A~~~~~~~~~D~ The most left point is the intersection for X-values lower than its x-value and could be the intersection for X-values higher than its x-value.
        if (points.Count > 1)
        {
            // Starts at index 1 because each step pairs a point with the one before it. Example:
            // for points (0,5), (2,7), (4,9) and atX 3, lower mode returns 7 and upper mode
            // returns 9.
            for (var i = 1; i < points.Count; i++)
            {
                currentDataPoint = points[i];
                if (previousDataPoint.X != currentDataPoint.X)
                {
                    // intersection for X-values lower than the X-value of the current point. 
                    // If the proper mode is used, the special case intersection gets active.
                    if (selectionMode == SelectionMode.StaircaseLower)
                    {
                        // Both bounds are inclusive, so an atX exactly on an inner point's X is
                        // matched by the earlier pair and gets the left step's Y. In the example
                        // above, atX 2 returns 5.
                        if ((previousDataPoint.X <= atX) && (atX <= currentDataPoint.X))
                            return previousDataPoint.Y;
                    }
                    else
                    {
                        // The upper bound is exclusive, so an atX on an inner point's X falls
                        // through to the next pair and takes the step to its right. Any other mode
                        // matches nothing here.
                        if ((selectionMode == SelectionMode.StaircaseUpper) && (previousDataPoint.X <= atX) &&
                            (atX < currentDataPoint.X))
                            return currentDataPoint.Y;
                    }
                }
                else // previousDataPoint.X == currentDataPoint.X
                {
                    // special case intersection gets active. Jump to the next higher value
                    if (selectionMode == SelectionMode.StaircaseLower)
                        // Use the y-value of the previous point
                        return previousDataPoint.Y;
                    // Equal X values form a vertical edge, and in upper mode the later point's Y
                    // is taken.
                    if (selectionMode == SelectionMode.StaircaseUpper)
                        return currentDataPoint.Y;
                }

                // Advance only after both checks, so each pass compares two adjacent points.
                previousDataPoint = currentDataPoint;
            }
        }

        // No step matched atX, e.g. atX equal to the X-value of the last point in upper staircase mode
        return double.NaN;
    }
}
