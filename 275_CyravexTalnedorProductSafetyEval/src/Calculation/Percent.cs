/*
 * Holds a percentage as a double factor, where 1.0 is 100 percent. Whole numbers are scaled by
 * 0.01 on the way in and by 100 on the way out, so FromNumber(25) stores 0.25, AsNumber gives 25
 * and ToString gives "25%".
 */
using System;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    public class Percent
    {
        private readonly double _factor;

        private Percent(double factor)
        {
            _factor = factor;
        }

        private Percent(long number)
        {
            _factor = number * 0.01;
        }

        public double AsFactor()
        {
            return _factor;
        }

        public static readonly Percent Zero = new Percent(0.0);
        public static readonly Percent OneHundred = new Percent(1.0);

        public static Percent FromFactor(double factor) => new Percent(factor);

        public static Percent FromNumber(Int64 number) => new Percent(number);

        public static Percent FromNumber(Double number) => new Percent(number * 0.01);

        /// <summary>
        /// Math.Round rounds halves to even by default, so a factor of 0.125 (12.5) yields 12.
        /// </summary>
        public long AsNumber() => (long)Math.Round(_factor * 100.0);

        public override string ToString() => $"{AsNumber()}%";
    }
}
