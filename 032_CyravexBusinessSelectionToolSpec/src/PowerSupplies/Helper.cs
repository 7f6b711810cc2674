/*
 * Works out how many selectivity modules cover a number of current distributions, rounding up.
 */
using System;


namespace Cyravex.Business.SelectionTool.Specific.PowerSupplies;

public static class Helper
{
    /// <summary>
    /// Ceiling division: 99 distributions at 4 per module gives 24 remainder 3, so 25. A zero
    /// minCurrentDistributionCount throws DivideByZeroException.
    /// </summary>
    public static int CalculateRequiredSelectivityModuleCount(int minCurrentDistributionCount,
        int currentDistributionCount = 99)
    {
        var quotient = Math.DivRem(currentDistributionCount, minCurrentDistributionCount,
            out var remainder);

        if (remainder != 0)
        {
            return quotient + 1;
        }

        return quotient;
    }
}
