using System;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Algorithms
{
    public static class GoldenSectionSearch
    {
        /// <summary>
        /// Inverse golden ratio, about 0.618; each step keeps this share of the interval, so one
        /// inner point can be reused.
        /// </summary>
        private static readonly double Phi = (System.Math.Sqrt(5) - 1)/2;


        /// <summary>
        /// Golden Section Search in one dimension.
        /// Finds minimum of the function in the passed interval when existing.
        /// </summary>
        /// <param name="function">Function that is joined.</param>
        /// <param name="rangeX">The closed interval that is searched.</param>
        /// <param name="precision">Precision of the calculated x-Value. 
        /// The value determines the termination point of the iteration (IntervalWidth:  when the interval 
        /// width is less than this precision, stop).</param>
        /// <returns>Returns a DataPoint with the minimum x-Value and the corresponding y-Value.</returns>
        public static DataPoint FindMinimum(Func<double, double> function, ValueRange rangeX, double precision)
        {
            return FindExtremum(maximize: false, function: function, rangeX: rangeX, precision: precision);
        }

        /// <summary>
        /// Golden Section Search in one dimension.
        /// Finds maximum of the function in the passed interval when existing.
        /// </summary>
        /// <param name="function">Function that is joined.</param>
        /// <param name="rangeX">The closed interval that is searched.</param>
        /// <param name="precision">Precision of the calculated x-Value. 
        /// The value determines the termination point of the iteration (IntervalWidth:  when the interval 
        /// width is less than this precision, stop).</param>
        /// <returns>Returns a DataPoint with the maximum x-Value and the corresponding y-Value.</returns>
        public static DataPoint FindMaximum(Func<double, double> function, ValueRange rangeX, double precision)
        {
            return FindExtremum(maximize: true, function: function, rangeX: rangeX, precision: precision);
        }


        /// <summary>
        /// Golden Section Search in one dimension.
        /// Finds minimum or maximum of the function in the passed interval when existing.
        /// </summary>
        /// <param name="maximize">If this flag is set the function searchs an maximum,
        /// otherwise the algorithm seachs a minimum within rangeX.</param>
        /// <param name="function">Function that is joined.</param>
        /// <param name="rangeX">The closed interval that is searched.</param>
        /// <param name="precision">Precision of the calculated x-Value. 
        /// The value determines the termination point of the iteration (IntervalWidth:  when the interval 
        /// width is less than this precision, stop).</param>
        /// <returns>Returns a DataPoint with the minimum or maximum x-Value and the corresponding y-Value.</returns>
        public static DataPoint FindExtremum(bool maximize, Func<double, double> function, ValueRange rangeX, double precision)
        {
            #region checks
            if (function == null)
            {
                var ex = new ArgumentNullException("function");
                throw ex;
            }

            // An empty range is reported as a null argument.
            if (rangeX == ValueRange.Empty)
            {
                var ex = new ArgumentNullException("rangeX");
                throw ex;
            }

            if (!rangeX.IsClosed)
            {
                var ex = new ArgumentException("Interval must be closed for algorithm", "rangeX");
                throw ex;
            }

            if (precision <= 0)
            {
                var ex = new ArgumentException("Precision must be positive", "precision");
                throw ex;
            }
            #endregion

            ValueRange range = rangeX;
            // The two probes sit at 0.382 and 0.618 of the width, e.g. [0, 10] gives 3.82 and
            // 6.18.
            double d = Phi*range.Width;
            double y1 = range.Maximum - d;
            double y2 = range.Minimum + d;

            int count = 0;
            // Stops once the probes are within precision; the width shrinks by 0.618 per step, so
            // [0, 10] with 1e-6 needs about 33 steps.
            while (System.Math.Abs(y1 - y2) > precision)
            {
                double fy1 = function(y1);
                double fy2 = function(y2);

                // On equal values the left part is kept, so a flat function drifts toward the
                // lower end.
                if (maximize ? fy1 >= fy2 : fy1 <= fy2)
                {
                    range = new ValueRange(range.Minimum, y2);
                    // The kept probe is reused as the new upper probe; it already lies at the
                    // golden point of the smaller interval.
                    y2 = y1;
                    y1 = range.Maximum - Phi*range.Width;
                }
                else
                {
                    range = new ValueRange(y1, range.Maximum);
                    y1 = y2;
                    y2 = range.Minimum + Phi*range.Width;
                }

                count++;
            }

            // The answer is the middle of the last interval, with a fresh function value.
            double x = (range.Minimum + range.Maximum)/2;
            double fx = function(x);

            // Borders of the original range are compared last, because the search only finds
            // interior extrema of unimodal functions; a monotone function ends at a border this
            // way.
            double fBorderMinimum = function(rangeX.Minimum);
            double fBorderMaximum = function(rangeX.Maximum);
            if (maximize)
            {
                // Strict comparison keeps the interior point on a tie.
                if (fBorderMinimum > fx)
                {
                    x = rangeX.Minimum;
                    fx = fBorderMinimum;
                }

                if (fBorderMaximum > fx)
                {
                    x = rangeX.Maximum;
                    fx = fBorderMaximum;
                }
            }
            else
            {
                if (fBorderMinimum < fx)
                {
                    x = rangeX.Minimum;
                    fx = fBorderMinimum;
                }

                if (fBorderMaximum < fx)
                {
                    x = rangeX.Maximum;
                    fx = fBorderMaximum;
                }
            }

            return new DataPoint(x, fx);
        }
    }
}
