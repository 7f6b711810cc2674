using System;

namespace Cyravex
{
    /// <summary>
    /// Comparisons of double values with an absolute tolerance.
    /// </summary>
    public static class DoubleExtensions
    {
        private const double ZeroPrecision = 0.000001;

        /// <summary>
        /// True when the value lies within 1e-6 of zero.
        /// </summary>
        public static bool IsZero(this double value)
        {
            return Math.Abs(value) <= ZeroPrecision;
        }
    }
}
