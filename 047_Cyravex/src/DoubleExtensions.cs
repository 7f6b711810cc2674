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

        /// <summary>
        /// True when the two values lie within 1e-6 of each other.
        /// </summary>
        public static bool Equal(double value, double other)
        {
            return (value - other).IsZero();
        }
    }
}
