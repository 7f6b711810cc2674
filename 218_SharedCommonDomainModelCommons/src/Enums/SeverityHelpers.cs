/*
 * Reduces a set of severities to one validation result: Error outranks Warning, and anything else
 * gives Ok.
 */
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons.Enums;

public static class SeverityHelpers
{
    /// <summary>
    /// Null or empty input gives Ok. The sequence can be enumerated up to three times, so a lazy
    /// source runs again on each pass.
    /// </summary>
    public static ValidationResult GetHighestSeverityAsValidationResult(IEnumerable<Severity>? severities)
    {
        if (severities is not null && severities.Any())
        {
            if (severities.Any(x => x == Severity.Error))
                return ValidationResult.Error;

            if (severities.Any(x => x == Severity.Warning))
                return ValidationResult.Warning;
        }

        return ValidationResult.Ok;
    }
}
