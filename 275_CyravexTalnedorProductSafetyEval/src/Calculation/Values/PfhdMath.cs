// Missing class (written from CalculationKernelWithoutChecks, Function, Subsystem and 276's PFHd option): logarithm, bounds and sum of PFHd values.
using System;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values
{
    /// <summary>
    /// Arithmetic on <see cref="Pfhd"/> values that the operators of the type do not cover.
    /// </summary>
    public static class PfhdMath
    {
        /// <summary>
        /// Decimal logarithm of the rate, e.g. -7 for 1e-7.
        /// </summary>
        public static double Log10(Pfhd pfhd) => Math.Log10(pfhd.Value);

        public static Pfhd Min(Pfhd x, Pfhd y) => x <= y ? x : y;

        public static Pfhd Max(Pfhd x, Pfhd y) => x >= y ? x : y;

        /// <summary>
        /// Sum of the rates of subsystems in series; an empty sequence gives 0.
        /// </summary>
        public static Pfhd Sum(this IEnumerable<Pfhd> pfhds)
        {
            var sum = new Pfhd(0);
            foreach (var pfhd in pfhds)
            {
                sum += pfhd;
            }

            return sum;
        }
    }
}
