using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.Curves
{
    /// <summary>
    /// Represents a wrapper of a two-dimensional curve as one or more points in 2D space.
    /// </summary>
    public interface ICurve2DAccessor : ICloneable<ICurve2DAccessor>
    {
        /// <summary>
        /// Returns the minimum x value.
        /// </summary>
        double GetMinX();

        /// <summary>
        /// Returns the maximum x value.
        /// </summary>
        double GetMaxX();

        /// <summary>
        /// Returns the minimum y value.
        /// </summary>
        double GetMinY();

        /// <summary>
        /// Returns the maximum y value.
        /// </summary>
        double GetMaxY();

        /// <summary>
        /// Returns the y for the given x.
        /// </summary>
        /// <param name="xValue">The x value.</param>
        /// <param name="xValue_minSig">The significance transferred to xValue</param>
        /// <param name="yValue">The y value.</param>
        /// <returns><c>true</c> if y could be determined, otherwise <c>false</c> (xValue is outside the x value range of the curve).</returns>
        bool TryGetYFromX(double xValue, double xValue_minSig, out double yValue);

        /// <summary>
        /// Returns the y for the given x. Starts the search from the start or end if point set is sorted in reverse order
        /// </summary>
        /// <param name="xValue">The x value.</param>
        /// <param name="xValue_minSig">the significance transferred to xValue</param>
        /// <param name="startIndex">offers the possibility to determine the reverse order of points in the list of curve. 
        ///                         An startIndex which is smaller than the size of the curve point count of the curve or greater or equal zero
        ///                         the search will be done in reverse order.</param>
        /// <param name="lastConsideredIndex">the last considered index, which should be considered during the next iterations</param>
        /// <param name="yValue">the y value.</param>
        /// <returns>True if y could be determined, otherwise false (xValue is outside the x value range of the curve)</returns>
        bool TryGetYFromXReverse(double xValue, double xValue_minSig, int startIndex, out int lastConsideredIndex, out double yValue);

        /// <summary>
        /// Returns the y value of a curve for a given x.
        /// </summary>
        /// <param name="xValue">The x value.</param>
        /// <param name="xValue_minSig">the significance transferred to xValue</param>
        /// <param name="yValue">the y value.</param>
        /// <returns>True, if y could be determined, otherwise false (xValue is outside the limit of the last point of the curvestream).</returns>
        /// <remarks>This method is used for GearBalance Task.
        /// In which, a limitless curve is needed to calculate the speed up of the gearbox and the speed down of the motor.
        /// As there's ordinarily one given point for each gear combination, that means, there is basically only "two points" in the curve.
        /// So we must "expand" the curve according to the given "two points" by extrapolation.
        /// </remarks>
        bool TryGetYFromXExtrapolated(double xValue, double xValue_minSig, out double yValue);

        /// <summary>
        /// Returns the x(s) for the given y.
        /// </summary>
        /// <param name="yValue">The y value.</param>
        /// <returns>A tuple containing <c>true</c> and x if the result is unique, a tuple containing <c>false</c> if the result is not unique; another value contains the valid x(s) for given value.</returns>
        (bool UniqueResult, IReadOnlyList<double> XValues) GetXFromY(double yValue);

        /// <summary>
        /// Returns the count of points.
        /// </summary>
        int GetPointCount();

        /// <summary>
        /// Returns the point list as double value arrays ( x =&gt; double[0] ,  y =&gt; double[1])
        /// </summary>
        (double[] XValues, double[] YValues) ToArray();

        /// <summary>
        /// Gets a list of curve point 
        /// </summary>
        List<CurvePoint2D> GetPoints();

        /// <summary>
        /// Returns the X value of the point with the current highest x * y value.
        /// </summary>
        double GetXWithMaxProductXY();

        /// <summary>
        /// Creates a new curve, where the y values are limited by another curve.
        /// </summary>
        /// <param name="otherCurve">The curve to use for limiting this curve.</param>
        ICurve2DAccessor LimitYToOtherCurve(ICurve2DAccessor otherCurve);

        /// <summary>
        /// Returns the x value of the first falling point, the smae as GetMaxX if the curve is increasing
        /// </summary>
        double GetFirstFallingPointX();

        /// <summary>
        /// Returned curve might not interpolate in the same way as original curve but mostly points are necessary for interpolations and irrelevant points are removed
        /// </summary>
        ICurve2DAccessor RemoveRedundantPoints();

        /// <summary>
        /// Returned curve might not interpolate in the same way as original curve but points are 'significance aware' filtered.
        /// Points which are close to each other (defined by similarly function which take significance into account)
        /// are removed but only if the measured error / deviation between original curve and modified curve is not too big.
        /// </summary>
        /// <param name="equalityDelta">Defines the delta between two points which is considered as 'not significant' anymore</param>
        ICurve2DAccessor RemoveRedundantPoints(double equalityDelta);
    }
}
