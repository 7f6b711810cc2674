using System.Collections.Generic;
using System.Linq;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Validation result sum calculator for <see cref="ValidationResult"/>.
    /// </summary>
    public static class SumStateCalculator
    {
        /// <summary>
        /// Gets the sum state calculated by the given list of state.
        /// </summary>
        public static ValidationResult GetSumState(this IReadOnlyList<ValidationResult> statelist)
        {
            // Checks run in priority order: uninitialized, error, unknown, warning, ok,
            // irrelevant; the first state present wins regardless of how often the others appear.
            if (statelist.Any(x => x == ValidationResult.__Uninitialized__))
            {
                return ValidationResult.__Uninitialized__;
            }

            if (statelist.Any(x => x == ValidationResult.Error))
            {
                return ValidationResult.Error;
            }

            if (statelist.Any(x => x == ValidationResult.Unknown))
            {
                return ValidationResult.Unknown;
            }

            if (statelist.Any(x => x == ValidationResult.Warning))
            {
                return ValidationResult.Warning;
            }

            if (statelist.Any(x => x == ValidationResult.Ok))
            {
                return ValidationResult.Ok;
            }

            // Reached when the list is empty or holds only states not checked above, such as
            // Irrelevant.
            return ValidationResult.Irrelevant;
        }

        /// <summary>
        /// Gets the sum state calculated by the given list of state.
        /// </summary>
        public static ValidationResult GetSumState(params ValidationResult[] states) => GetSumState((IReadOnlyList<ValidationResult>)states);
    }
}
