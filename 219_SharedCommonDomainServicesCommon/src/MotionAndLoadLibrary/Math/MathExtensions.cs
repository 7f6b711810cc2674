using System;
using System.Globalization;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math
{
    public static class MathExtensions
    {
        /// <summary>
        /// Number of decimals kept for time values; finer differences are below the default precision (1e-10).
        /// </summary>
        private const int SupportedTimeDecimals = 10;

        /// <summary>
        /// Rounds a time value to the number of decimals the library supports.
        /// </summary>
        public static double ConvertTimeToValueWithSupportedDecimales(this double time)
        {
            return System.Math.Round(time, SupportedTimeDecimals, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Determines if value is suitably close to compared
        /// </summary>
        /// <exception cref="MathException"></exception>
        public static bool IsVeryCloseTo(this double source, double compared)
        {
            // Undefined inputs throw instead of returning false, so callers cannot mistake NaN for
            // "not close".
            if (double.IsNaN(source) || double.IsNaN(compared) || double.IsInfinity(source) || double.IsInfinity(compared))
            {
                throw new MathException("Cannot compute distance: {0} <-> {1}", source, compared);
            }

            // Epsilon = a very tiny number that is both, some 1e-15 erros lenient, and in machine accuracy range, so we dont get infinite warnings
            // also cannot be 0, in which case only values that are exactly 0 are very close to 0, but we should also deal with errors around it.
            const double sufficientlyCloseMinimum = 1e-10;
            var distance = System.Math.Abs(compared);
            // The tolerance grows with the magnitude of compared but never drops below 1e-10. For
            // compared = 1e6 it is 1e-9; for compared = 1 it stays 1e-10.
            var epsilon = System.Math.Max(sufficientlyCloseMinimum, distance * 1e-15);

            return source.EqualsSufficiently(compared, epsilon);
        }

        /// <summary>
        /// Determines if value is greater than compared
        /// </summary>
        /// <exception cref="MathException"></exception>
        public static bool IsGreaterThan(this double source, double compared)
        {
            if (double.IsNaN(source) || double.IsNaN(compared) || double.IsInfinity(source) || double.IsInfinity(compared))
            {
                throw new MathException("Cannot compute distance: {0} <-> {1}", source, compared);
            }

            // The margin is a fixed 1e-10, not scaled like IsVeryCloseTo. Differences within it
            // count as neither greater nor lesser.
            return source - compared > 1e-10;
        }

        /// <summary>
        /// Determines if value is smaller than compared
        /// </summary>
        /// <exception cref="MathException"></exception>
        public static bool IsLesserThan(this double source, double compared)
        {
            if (double.IsNaN(source) || double.IsNaN(compared) || double.IsInfinity(source) || double.IsInfinity(compared))
            {
                throw new MathException("Cannot compute distance: {0} <-> {1}", source, compared);
            }

            return compared - source > 1e-10;
        }

        public static bool IsBetween(this double source, double min, double max)
        {
            var range = new ValueRange(min, max);
            return range.Contains(source);
        }

        public static bool IsUndefined(this double source)
        {
            return double.IsNaN(source) || double.IsInfinity(source);
        }


        public static double SnapToZero(this double source)
        {
            // NaN and infinity are returned unchanged here, because IsVeryCloseTo would throw on
            // them.
            if (double.IsNaN(source) || double.IsInfinity(source))
            {
                return source;
            }

            if (source.IsVeryCloseTo(0))
            {
                return 0;
            }

            return source;
        }

        public static double SnapTo(this double source, double target)
        {
            if (double.IsNaN(source) || double.IsInfinity(source))
            {
                return source;
            }

            // Only source is checked first, so a NaN or infinite target still throws inside
            // IsVeryCloseTo.
            if (source.IsVeryCloseTo(target))
            {
                return target;
            }

            return source;
        }

        public static string FormatInvariant(this string format, params object[] parameters)
        {
            return string.Format(CultureInfo.InvariantCulture, format, parameters);
        }
        public static string ToStringInvariant(this double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }


        public static ValueRange ShrinkEta(this ValueRange range)
        {
            var eta = 1e-10;
            // Both ends move inward by the same 1e-10 margin that the comparisons use.
            return new ValueRange(range.Minimum + eta, range.Maximum - eta);
        }

        public static ValueRange Translate(this ValueRange range, double delta)
        {
            return new ValueRange(range.Minimum + delta, range.Maximum + delta);
        }

        public static double[] Slice(this ValueRange range, int numSlices)
        {
            if (!range.IsClosed)
            {
                throw new ArgumentOutOfRangeException(nameof(range), "Invalid range for scan");
            }

            if (numSlices < 2)
            {
                throw new ArgumentOutOfRangeException(nameof(numSlices), "At least 2 slices needed");
            }

            // A reversed range is swapped so the points always come out ascending.
            if (range.Minimum > range.Maximum)
            {
                range = new ValueRange(range.Maximum, range.Minimum);
            }


            var result = new double[numSlices];

            // Both ends are included, so n slices give n - 1 gaps; this is why at least 2 slices
            // are required.
            var step = range.Width / (numSlices - 1);

            var current = range.Minimum;
            var i = 0;
            for (; i < numSlices - 1; i++)
            {
                result[i] = FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(current);
                current += step;
            }

            // adjust my rounding inaccuracy:

            result[i] = FunctionSmoothing.ConvertTimeToValueWithSupportedDecimales(range.Maximum);

            return result;
        }


    }
}
