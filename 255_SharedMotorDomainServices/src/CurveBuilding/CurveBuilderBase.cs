using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Linq;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.CurveBuilding
{
    /// <summary>
    /// Base class for motor curve builders
    /// </summary>
    public class CurveBuilderBase
    {
        /// <summary>
        /// Method for getting a Y-point according to a given X-point based on a Curve.
        /// The curve must not be null.
        /// </summary>
        /// <param name="curveValues">the curve to search for Y value</param>
        /// <param name="xValue">the point to search for Y</param>
        public (bool success, double yValue) CurveGetYFromX(CurveData2D curveValues, double xValue)
        {
            // Initialize return value
            double yValue = 0;
            // Stays false unless the x range check below passes; yValue is 0 in every failing
            // case, so callers must test success before using it.
            bool success;

            // 1) Check if an exact x-value can be found, if so, get its y-value
            if (curveValues.CurvePoints.Count == 0)
            {
                success = false;
            }
            else if (Compare.Double.IsGreater(curveValues.CurvePoints[0].X, xValue))
            {
                success = false;
            }
            else if (Compare.Double.IsLower(curveValues.CurvePoints[curveValues.CurvePoints.Count - 1].X, xValue))
            {
                success = false;
            }
            else
            {
                success = true;

                // The loop cannot reach index Count - 1 before breaking, because xValue is at most
                // the last X and the equality test catches it there, so reading i + 1 stays in
                // range.
                for (int i = 0; i < curveValues.CurvePoints.Count; i++)
                {
                    // Checking equality before the segment test lets a single-point curve, or an
                    // xValue on a point, return that point's Y without interpolating.
                    if (Compare.Double.IsEqual(curveValues.CurvePoints[i].X, xValue))
                    {
                        yValue = curveValues.CurvePoints[i].Y;
                        break;
                    }

                    // 2) Or interpolate within the curve
                    if (Compare.Double.IsGreater(curveValues.CurvePoints[i + 1].X, xValue))
                    {
                        // Interpolates on the segment [i, i + 1]. For example, points (0, 10) and
                        // (2, 20) with xValue 1 give yValue 15.
                        yValue = SZMath.Interpolate_Linear(curveValues.CurvePoints[i].X,
                                                           curveValues.CurvePoints[i].Y,
                                                           curveValues.CurvePoints[i + 1].X,
                                                           curveValues.CurvePoints[i + 1].Y,
                                                           xValue);
                        break;
                    }
                }
            }

            return (success, yValue);
        }


        /// <summary>
        /// Method for getting a IEnumerable of X-Points belonging to a given Y-value.
        /// The curve must not be null.
        /// If the y value lies above the curve, no x value is returned.
        /// If the y value lies below the curve, the x value is extrapolated from the last two points of the curve.
        /// Otherwise the smallest and the largest x value belonging to the y value are returned.
        /// </summary>
        /// <param name="curveValues">the curve to search for X-Value</param>
        /// <param name="yValue">the point to search for X</param>
        /// <returns>
        /// Returns a tuple. The first value is true if x values have been found, otherwise false.
        /// The second value of the tuple is the list of corresponding x values. If x values have been found,
        /// the list contains 1 or 2 values.
        /// </returns>
        public (bool success, IReadOnlyList<double> xValues) CurveGetXFromY(CurveData2D curveValues, double yValue)
        {
            // Initialize return value
            IReadOnlyList<double>? xValues = null;

            // On failure xValues is null even though the return type is non-nullable, so callers
            // must check success before reading the list.
            int pointCount = curveValues.CurvePoints.Count;

            if (pointCount == 0)
            {
                return (false, xValues);
            }
            // Uses a precision of 3 here, so a y value just above the curve maximum within that
            // precision is still accepted.
            if (Compare.Double.IsLower(curveValues.CurvePoints.Max(m => m.Y), yValue, 3))
            {
                return (false, xValues);
            }

            // Precision passed to Compare for the equality tests on curve points below, matching
            // the precision of the maximum check above.
            byte zeroOrderValue = 3;

            // 3) No x value can be found in the given range, we have to extrapolate here (below)
            if (Compare.Double.IsGreater(curveValues.CurvePoints.Min(m => m.Y), yValue))
            {
                // Extrapolation reads the points at pointCount - 2 and pointCount - 1, so a
                // single-point curve whose Y lies above yValue cannot give a result.
                if (2 > pointCount)
                {
                    // we need at least two points for extrapolation!
                    return (false, xValues);
                }

                // extrapolate using the last two points of the curve
                double xValue = SZMath.Extrapolate_Linear_X(
                    curveValues.CurvePoints[pointCount - 2].X,
                    curveValues.CurvePoints[pointCount - 2].Y,
                    curveValues.CurvePoints[pointCount - 1].X,
                    curveValues.CurvePoints[pointCount - 1].Y,
                    yValue);

                // failsafe if extrapolation leads to an invalid value
                if (double.IsNaN(xValue))
                {
                    // A degenerate last segment, such as two points with equal Y, can make the
                    // extrapolation return NaN; this reports failure instead of passing NaN on.
                    return (false, xValues);
                }
                xValues = new List<double>(1) { xValue };
                return (true, xValues);
            }

            // 4) Search for all x values corresponding to the y value
            // Find min and max, default in omega t j curve case outside of peak is only one value -> min = max
            double minXValue = double.MaxValue;
            // Starts the running minimum and maximum at the opposite extremes so that the first
            // match sets both values.
            double maxXValue = double.MinValue;
            List<double> x = new List<double>();
            // Stops one point early because every pass reads point i + 1; the last point is
            // handled separately after the loop.
            for (int i = 0; i < curveValues.CurvePoints.Count - 1; i++)
            {
                // A point that hits yValue exactly is taken as it is, so a plateau at yValue adds
                // each of its X values without interpolating.
                if (Compare.Double.IsEqual(curveValues.CurvePoints[i].Y, yValue, zeroOrderValue))
                {
                    // Corresponding y value found it this curve segment
                    double current = curveValues.CurvePoints[i].X;
                    if (Compare.Double.IsLower(current, minXValue))
                    {
                        minXValue = current;
                    }
                    if (Compare.Double.IsGreater(current, maxXValue))
                    {
                        maxXValue = current;
                    }
                }
                else if ((Compare.Double.IsGreater(yValue, curveValues.CurvePoints[i].Y) && Compare.Double.IsLower(yValue, curveValues.CurvePoints[i + 1].Y)) ||
                    (Compare.Double.IsLower(yValue, curveValues.CurvePoints[i].Y) && Compare.Double.IsGreater(yValue, curveValues.CurvePoints[i + 1].Y)))
                {
                    // Swaps X and Y when calling the interpolation so that it returns X at yValue.
                    // For example, points (0, 10) and (2, 20) with yValue 15 give x = 1.
                    double current = SZMath.Interpolate_Linear(curveValues.CurvePoints[i].Y,
                                                               curveValues.CurvePoints[i].X,
                                                               curveValues.CurvePoints[i + 1].Y,
                                                               curveValues.CurvePoints[i + 1].X,
                                                               yValue);
                    // Corresponding y value found it this curve segment
                    if (Compare.Double.IsLower(current, minXValue))
                    {
                        minXValue = current;
                    }
                    if (Compare.Double.IsGreater(current, maxXValue))
                    {
                        maxXValue = current;
                    }
                }
            }

            // 5) Check last point, sometimes the left and right x value is equal for the last point
            // because of '<' or '>'. This is special case e.g. for omega_t_j curve above peak which
            // is often constant.
            if (Compare.Double.IsEqual(curveValues.CurvePoints[curveValues.CurvePoints.Count - 1].Y, yValue, zeroOrderValue))
            {
                double current = curveValues.CurvePoints[curveValues.CurvePoints.Count - 1].X;
                if (Compare.Double.IsLower(current, minXValue))
                {
                    minXValue = current;
                }
                if (Compare.Double.IsGreater(current, maxXValue))
                {
                    maxXValue = current;
                }
            }

            // Set return value
            x.Add(minXValue);
            // Only the outermost matches are kept, so more than two crossings still give at most
            // two values. If nothing matched, minXValue stays double.MaxValue and that value is
            // returned with success true.
            if (!Compare.Double.IsEqual(minXValue, maxXValue))
            {
                x.Add(maxXValue);
            }
            xValues = x;

            return (true, xValues);
        }

        /// <summary>
        /// Extend a curve from lowerBoundX to upperBoundX.
        /// To reach this, a point is added at the end of the curve following the incline of its last segment.
        /// Where that incline would lead below zero, a new Y=0 point is added instead.
        /// </summary>
        protected internal static Curve2D ExtendCurveToUpperBoundX(double lowerBoundX, double upperBoundX, Curve2D curve)
        {
            if (curve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }
            // At least two points are needed to define the incline of the last segment.
            if (curve.GetPointCount() < 2)
            {
                return curve;
            }
            CurvePoint2D lastButOneCurvePoint = curve.GetPoints()[curve.GetPointCount() - 2];
            CurvePoint2D lastCurvePoint = curve.GetPoints()[curve.GetPointCount() - 1];
            if (Compare.Double.IsGreaterOrEqual(lastCurvePoint.X, upperBoundX))
            {
                return curve;
            }
            // A curve that already ends at or below zero is never extended.
            if (Compare.Double.IsLowerOrEqual(lastCurvePoint.Y, 0))
            {
                return curve;
            }

            // This is the same instance as curve, not a copy, so the points are added to the
            // caller's curve.
            Curve2D resultCurve = curve;
            if (Compare.Double.IsEqual(lastButOneCurvePoint.X, lastCurvePoint.X))
            {
                // vertical line -> incline would be infinite -> simply add a new Y = 0 point.
                resultCurve.AddPoint(lastCurvePoint.X, 0, lowerBoundX, upperBoundX, 1.0, 1.0);
            }
            else if (Compare.Double.IsEqual(lastButOneCurvePoint.Y, lastCurvePoint.Y))
            {
                // horizontal line -> simple move last point to border
                resultCurve.AddPoint(upperBoundX, lastCurvePoint.Y, lowerBoundX, upperBoundX, 1.0, 1.0);
            }
            else
            {
                (double yMax_truncated, double incline) = InterpolateYfromX(lastButOneCurvePoint.X, lastButOneCurvePoint.Y, lastCurvePoint.X, lastCurvePoint.Y, upperBoundX);
                if (Compare.Double.IsGreaterOrEqual(yMax_truncated, 0))
                {
                    // incline between last-but-one and last curve point does not exceed y=0 -> simple move last point to x=upperBoundX
                    resultCurve.AddPoint(upperBoundX, yMax_truncated, lowerBoundX, upperBoundX, 1.0, 1.0);
                }
                else
                {
                    // because of negative incline, the extended curve would become negative -> add a new point y=0 where the incline reaches zero.
                    double xZero_full = lastCurvePoint.X - (lastCurvePoint.Y) / (incline);
                    resultCurve.AddPoint(xZero_full, 0, lowerBoundX, upperBoundX, 1.0, 1.0);
                }
            }
            return resultCurve;
        }

        /// <summary>
        /// Cut a curve to reach an upper boundary.
        /// To reach this, the last two points of the curve will be interpolated accordingly. Y of the curve will be kept unmodified.
        /// </summary>
        protected internal static Curve2D CutCurveToUpperBoundX(double lowerBoundX, double upperBoundX, Curve2D curve)
        {
            if (curve == null)
            {
                throw new NoValidCurveException("No curve available.");
            }
            if (curve.GetPointCount() < 2)
            {
                return curve;
            }
            // Curves that already end at or below the bound are returned as the same instance;
            // otherwise a new curve is built.
            if (Compare.Double.IsLowerOrEqual(curve.GetMaxX(), upperBoundX))
            {
                return curve;
            }
            Curve2D cropped = new Curve2D();
            foreach (CurvePoint2D curvePoint in curve.GetPoints())
            {
                if (Compare.Double.IsLowerOrEqual(curvePoint.X, upperBoundX))
                {
                    cropped.AddPoint(curvePoint.X, curvePoint.Y);
                    // Stops at a point exactly on the bound, so no interpolated duplicate is added
                    // for it.
                    if (Compare.Double.IsEqual(curvePoint.X, upperBoundX))
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    // If the very first point already lies beyond the bound, cropped has no points
                    // and Last() throws.
                    CurvePoint2D lastPoint = cropped.GetPoints().Last();
                    (double interpolY, _) = InterpolateYfromX(lastPoint.X, lastPoint.Y, curvePoint.X, curvePoint.Y, upperBoundX);
                    // Adds the point where the segment crossing the bound meets upperBoundX. For
                    // example, points (8, 4) and (12, 8) with a bound of 10 give (10, 6).
                    cropped.AddPoint(upperBoundX, interpolY);
                    break;
                }
            }
            return cropped;
        }

        /// <summary>
        /// Interpolation method
        /// </summary>
        /// <param name="xLeftPoint">x value left point</param>
        /// <param name="yLeftPoint">y value left point</param>
        /// <param name="xRightPoint">x value right point</param>
        /// <param name="yRightPoint">y value right point</param>
        /// <param name="x">x value for interpolation</param>
        /// <returns>Value interpolated at x</returns>
        internal static (double interpolatedY, double incline) InterpolateYfromX(double xLeftPoint, double yLeftPoint, double xRightPoint, double yRightPoint, double x)
        {
            if (Compare.Double.IsEqual(xLeftPoint, xRightPoint))
            {
                // Equal X values would mean dividing by zero to get the incline.
                throw new ArgumentOutOfRangeException(nameof(xRightPoint), "xLeftPoint must not be equal xRightPoint");
            }
            double incline = (yRightPoint - yLeftPoint) / (xRightPoint - xLeftPoint);
            return (yLeftPoint + (x - xLeftPoint) * incline, incline);
        }
    }
}
