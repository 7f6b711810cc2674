/*
 * Provides decimal-based helpers that round up or down to a given number of decimals, and that
 * round to the nearest integer with halves going away from zero.
 */
using System;

namespace Siemens.Dalrilin.CPD.Common.Helpers
{
    public static class MathExtensions
    {
        public static double RoundUp(this double value, int digits)
        {
            decimal multiplier = (decimal)Math.Pow(10, digits);
            // The scaled value is first rounded to two decimals, so tiny float residue does not
            // trip Ceiling. For example, 1.231 with 2 digits scales to 123.1, whose ceiling of 124
            // gives 1.24.
            return decimal.ToDouble(Math.Round(Math.Ceiling(Math.Round(((decimal)value) * multiplier, 2)) / multiplier, digits + 2));
        }

        public static double RoundDown(this double value, int digits = 0)
        {
            decimal multiplier = (decimal)Math.Pow(10, digits);
            return decimal.ToDouble(Math.Round(Math.Floor(Math.Round(((decimal)value) * multiplier, 2)) / multiplier, digits + 2));
        }

        public static int RoundToInt(this double value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }
}
