/*
 * Classifies a measured value as Ok when it is within the OK limit, as Warning when it is within a
 * non-zero warning limit, and as Error otherwise.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Common.DomainServices.Commons;

public static class DetermineValidationResult
{
    private static readonly object ThisLock = new object();

    public static ValidationResult Determine(double actualValue, double upperLimitForOk)
    {
        // Passing 0 as the warning limit turns off the Warning branch, so this overload only
        // returns Ok or Error.
        return Determine(actualValue, upperLimitForOk, 0);
    }

    public static ValidationResult Determine(double actualValue, double upperLimitForOk,
        double upperLimitForWarning)
    {
        lock (ThisLock)
        {
            var validationResult = ValidationResult.Error;

            if (Double.IsGreaterOrEqual(upperLimitForOk, actualValue, 3))
            {
                validationResult = ValidationResult.Ok;
            }
            else if (!Double.IsEqual(0, upperLimitForWarning)
                     && Double.IsGreaterOrEqual(upperLimitForWarning, actualValue, 3))
            {
                // This branch is reached only when the warning limit is non-zero and not below the
                // value; for example, actual 12, OK limit 10 and warning limit 15 gives Warning.
                validationResult = ValidationResult.Warning;
            }

            return validationResult;
        }
    }
}
