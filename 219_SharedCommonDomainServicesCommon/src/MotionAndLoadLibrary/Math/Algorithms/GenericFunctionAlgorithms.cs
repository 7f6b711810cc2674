using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms
{
    /// <summary>
    /// This class holds some function algorithm that only work for GenericFunctions
    /// </summary>
    internal static class GenericFunctionAlgorithms
    {
        #region FindTargetsInRange

        /// <summary>
        /// Find the X-Values where the function has the given target value.
        /// Intern the Algorithm will create a new Generic-Function.
        /// This works really fine for mono-steady functions but it not find all target values if the funktion has got extrema.
        /// </summary>
        /// <param name="function">Underlying function.</param>
        /// <param name="target">The value the underlying fucntion should have.</param>
        /// <param name="rangeX">The range where the algorithm search for target values in the function.</param>
        /// <param name="sliceCount">The count of the points where the underlying fucntion evaluates the value.
        /// The bigger the sliceCount the more time will be neede but the result will have better quality.</param>
        internal static IEnumerable<IDataPoint> FindTargetsInRange(SteadyFunction function, double target, ValueRange rangeX, int sliceCount)
        {
            List<IDataPoint> targetValues = new List<IDataPoint>();
            List<ValueRange> targetRanges = new List<ValueRange>();

            // A target of zero is searched on the function itself; any other target is shifted so
            // the sign-change scan below always looks for zero.
            SteadyFunction func = target.IsVeryCloseTo(0.0) ? function : new GenericFunction(x => function.GetValue(x) - target);

            IEnumerable<IDataPoint> list = func.Slice(rangeX, sliceCount);
            // Throws when the slice yields no points, so sliceCount and rangeX must give at least
            // one point.
            IDataPoint prev = list.First();
            int prevSign = System.Math.Sign(prev.Y);
            foreach (IDataPoint current in list.Skip(1))
            {
                int thisSign = System.Math.Sign(current.Y);
                // A sample exactly on zero is taken as a hit, and no bracket starts from it, so
                // the root solver is never asked to bracket a zero it already has.
                if (prevSign == 0)
                {
                    targetValues.Add(new DataPoint(prev.X, target));
                }
                else
                {
                    // A sign change between neighbours means a crossing lies between them; two
                    // crossings inside one slice cancel out and are missed.
                    if (thisSign != prevSign && thisSign != 0)
                    {
                        targetRanges.Add(new ValueRange(prev.X, current.X));
                    }
                }
                prev = current;
                prevSign = thisSign;
            }
            // The last sample is only checked here, because the loop tests each point as "prev"
            // one step late.
            if (prevSign == 0)
            {
                targetValues.Add(new DataPoint(prev.X, target));
            }

            foreach (ValueRange range in targetRanges)
            {
                // The solver runs on the original function with the target, not on the shifted
                // one; the tolerance is 1e-10 in x.
                double x = BrentsRootMethod.ResolveTarget(function.GetValue, range, 0.0000000001, target);
                targetValues.Add(new DataPoint(x, target));
            }

            return targetValues;
        }

        #endregion

        #region ScanValueRange

        /// <summary>
        /// Determine the range in y-direction (Y-Value range) by scanning the x-range for minimum and maximum values.
        /// </summary>
        /// <param name="function">Function that is joined.</param>
        /// <param name="rangeX">Range where the x-value was scanned for minimum an maximum values.</param>
        /// <param name="initialSlices">The count of the raw points where the the function evaluates the scanned range (rangeX) initial.
        /// The bigger the sliceCount the more time will be neede but the result will have better quality.</param>
        /// <param name="precision">Precision of the calculated extrema values. 
        /// The value determines the termination point of the iteration (IntervalWidth:  when the interval 
        /// width is less than this precision, stop).</param>
        /// <param name="minMinimum">Returns minimum of function within rangeX.</param>
        /// <param name="maxMaximum">Returns maximum of function within rangeX.</param>
        /// <returns>Returns a cloesed interval which contains the values in range rangeX in the function.</returns>
        internal static ValueRange ScanValueRange(GenericFunction function, ValueRange rangeX, int initialSlices,
                                                  double precision, out IDataPoint minMinimum, out IDataPoint maxMaximum)
        {
            IEnumerable<IDataPoint> inputData = function.Slice(rangeX, initialSlices);
            double minY = double.PositiveInfinity;
            double maxY = double.NegativeInfinity;
            IDataPoint minRaw = null;
            IDataPoint maxRaw = null;

            foreach (IDataPoint p in inputData)
            {
                if (p.Y < minY)
                {
                    minY = p.Y;
                    minRaw = p;
                }

                if (p.Y > maxY)
                {
                    maxY = p.Y;
                    maxRaw = p;
                }
            }

            // Spacing between raw samples, e.g. width 10 with 11 slices gives 1.0; the refine
            // window reaches one spacing on each side of the best raw sample. initialSlices of 1
            // divides by zero.
            double halfSlice = rangeX.Width / (initialSlices - 1);

            // Stays null only when no sample beats the infinities, e.g. empty slice or all NaN
            // values; then NaN points are returned.
            if (maxRaw != null)
            {
                var rangeXMaxValue = CreateScanRange(maxRaw.X, rangeX, halfSlice);
                maxMaximum = GoldenSectionSearch.FindMaximum((Func<double, double>)function, rangeXMaxValue, precision);
            }
            else
            {
                maxMaximum = new DataPoint(Double.NaN, Double.NaN);
            }

            if (minRaw != null)
            {
                var rangeXMinValue = CreateScanRange(minRaw.X, rangeX, halfSlice);
                minMinimum = GoldenSectionSearch.FindMinimum((Func<double, double>)function, rangeXMinValue, precision);
            }
            else
            {
                minMinimum = new DataPoint(Double.NaN, Double.NaN);
            }

            // With NaN extrema the returned range holds NaN bounds.
            return new ValueRange(minMinimum.Y, maxMaximum.Y);
        }

        #endregion

        #region FindExtremumInRange

        internal static IDataPoint FindExtremumInRange(SteadyFunction function, ExtremaType extremaType, ValueRange rangeX)
        {
            switch (extremaType)
            {
                case ExtremaType.Minimum:
                    // Returns null when the derivative has no zero meeting the curvature test in
                    // rangeX; range borders are not considered here.
                    return FindGenericSlopePoints(function, extremaType, rangeX).OrderBy(p => p.Y).FirstOrDefault();
                case ExtremaType.Maximum:
                    return FindGenericSlopePoints(function, extremaType, rangeX).OrderByDescending(p => p.Y).FirstOrDefault();
                default:
                    throw new MathException("ExtremaType.{0} not supported in GenericFunction.", extremaType);
            }
        }

        #endregion

        #region CreateDerivative

        internal static SteadyFunction CreateDerivative(SteadyFunction function)
        {
            // Central difference with step 1e-4 on each side, e.g. x² at 3 gives (9.0006 - 8.9994)
            // / 0.0002 = 6.
            return new GenericFunction(x => (function.GetValue(x + 0.0001) - function.GetValue(x - 0.0001))/0.0002);
        }

        #endregion

        #region FindGenericSlopePoints

        internal static IEnumerable<IDataPoint> FindGenericSlopePoints(SteadyFunction function, ExtremaType extremaType, ValueRange rangeX)
        {
            Func<double, bool> criterion;
            var derivative = function.Derivative;
            // The second derivative only sorts out minima from maxima; where it is close to zero
            // the point fits neither type and is dropped.
            var second = derivative.Derivative;

            switch (extremaType)
            {
                case ExtremaType.Minimum:
                    criterion = x =>  second.GetValue(x).IsGreaterThan(0.0);
                    break;

                case ExtremaType.Maximum:
                    criterion = x =>second.GetValue(x).IsLesserThan(0.0);
                    break;

                default:
                    var ex = new ArgumentOutOfRangeException("extremaType");
                    throw ex;
            }

            IEnumerable<IDataPoint> zeroes = derivative.FindZeroesInRange(rangeX);
            // Lazy: the derivative zeroes and the filter run again each time the result is
            // enumerated.
            IEnumerable<IDataPoint> extrema = zeroes.Where(c => criterion(c.X));
            IEnumerable<DataPoint> resultList = extrema.Select(
                c =>
                    {
                        double x = c.X.SnapToZero().ConvertTimeToValueWithSupportedDecimales();
                        double y = function.GetValue(x).SnapToZero();
                        return new DataPoint(x, y);
                    }
                );

            return resultList;
        }

        #endregion

        #region ResolveVieta

        internal static double[] ResolveVieta(double c0, double c1, double c2)
        {
            // Normalises c2·x² + c1·x + c0 to x² + p·x + q; c2 of zero gives infinities or NaN,
            // not a linear solve.
            double p = c2 == 1.0 ? c1 : c1 / c2;
            double q = c2 == 1.0 ? c0 : c0 / c2;
            // Discriminant of the normalised form, e.g. x² - 3x + 2 gives p = -3, q = 2, det =
            // 0.25 and roots 1 and 2.
            double det = 0.25 * p * p - q;

            double baseValue = -p / 2;

            if (det < 0)
                return new double[0];
            // A near-zero discriminant is treated as one double root, so tangent cases return a
            // single value.
            if (det.IsVeryCloseTo(0.0))
                return new[] { baseValue };

            double root = System.Math.Sqrt(det);

            // Roots are returned in ascending order.
            return new[] { baseValue - root, baseValue + root };
        }

        #endregion

        #region GetRasterizeValuesX

        internal static IEnumerable<double> GetRasterizeValuesX(SteadyFunction function, ValueRange rangeX, int maxCount)
        {
            // At least two raster points, so both range ends are always present; the sorted set
            // drops duplicate extremum positions.
            var collection = new SortedSet<double>(rangeX.Slice(System.Math.Max(maxCount, 2)));
            IDataPoint point;

            point = function.FindExtremumInRange(ExtremaType.Maximum, rangeX);
            if (point != null)
                collection.Add(point.X);

            point = function.FindExtremumInRange(ExtremaType.Minimum, rangeX);
            if (point != null)
                collection.Add(point.X);

            return collection;
        }

        #endregion
        #region CleanResolveAtRangeBorder

        internal static IEnumerable<IDataPoint> CleanResolveAtRangeBorder(SteadyFunction function, IEnumerable<IDataPoint> resolvedPoints, double target, ValueRange rangeX)
        {
            // NaN results from the solver are dropped before the border checks.
            List<IDataPoint> resultPoints = new List<IDataPoint>(resolvedPoints.Where(p => !Double.IsNaN(p.X)));

            // A border is added only if no result already lies on it and the function there hits
            // the target within tolerance, so border hits are never listed twice.
            if (!resultPoints.Any(p => p.X.IsVeryCloseTo(rangeX.Minimum)))
            {
                IDataPoint pMin = function.GetPoint(rangeX.Minimum);
                if (pMin.Y.IsVeryCloseTo(target))
                    resultPoints.Add(pMin);
            }
            if (!resultPoints.Any(p => p.X.IsVeryCloseTo(rangeX.Maximum)))
            {
                IDataPoint pMax = function.GetPoint(rangeX.Maximum);
                if (pMax.Y.IsVeryCloseTo(target))
                    resultPoints.Add(pMax);
            }

            return resultPoints.OrderBy(p => p.X);
        }

        #endregion

        #region helper

        private static ValueRange CreateScanRange(double x, ValueRange rangeX, double epsilon)
        {
            // The window is clipped to rangeX so the search never evaluates outside the scanned
            // range.
            double maxV = x + epsilon;
            if (maxV > rangeX.Maximum)
            {
                maxV = rangeX.Maximum;
            }

            // On a border the window is one-sided, e.g. x at the minimum with spacing 1 gives [x,
            // x + 1].
            if (x == rangeX.Minimum)
            {
                return new ValueRange(x, maxV);
            }

            double minV = x - epsilon;
            minV = minV < rangeX.Minimum ? rangeX.Minimum : minV;

            if (x == rangeX.Maximum)
            {
                return new ValueRange(minV, x);
            }

            return new ValueRange(minV, maxV);
            
        }
        #endregion
    }
}
