/*
 * Compares doubles with an absolute tolerance, so values closer than it count as equal, and any
 * NaN operand makes every comparison false, equality included.
 */
using System;

namespace Shared.Motor.DomainServices.ThermalModel.Compare
{
    public class CompareDouble
    {
        /// <summary>
        /// The tolerance is absolute, not relative: IsGreater(1.0000000005, 1.0) is false and
        /// IsEqual is true, because the gap of 5e-10 is below 1e-9.
        /// </summary>
        private static readonly double ValueDelta = 0.000000001;

        public static bool IsLower(double first, double second)
        {
            if (Double.IsNaN(first) || Double.IsNaN(second))
            {
                return false;
            }

            return (second - first) > ValueDelta;
        }

        public static bool IsLowerOrEqual(double first, double second)
        {
            if (Double.IsNaN(first) || Double.IsNaN(second))
            {
                return false;
            }

            return IsLower(first, second) || IsEqual(first, second);
        }

        public static bool IsEqual(double first, double second)
        {
            if (Double.IsNaN(first) || Double.IsNaN(second))
            {
                return false;
            }

            // Equal means neither lower nor greater, so values within the tolerance on either side
            // count as equal.
            return !(IsLower(first, second) || IsGreater(first, second));
        }

        public static bool IsGreater(double first, double second)
        {
            if (Double.IsNaN(first) || Double.IsNaN(second))
            {
                return false;
            }

            return (first - ValueDelta) > second;
        }

        public static bool IsGreaterOrEqual(double first, double second)
        {
            if (Double.IsNaN(first) || Double.IsNaN(second))
            {
                return false;
            }

            return IsGreater(first, second) || IsEqual(first, second);
        }
    }
}
