/*
 * Reduces a list of motor/frequency converter combination constraints to one validation result. A
 * null or empty list gives Ok; otherwise the result is the highest MessageSeverity among the
 * entries, converted by SeverityHelpers.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainServices.Commons.Helpers
{
    public static class MotorFreqConvCombinationConstraints
    {
        #region Public methods

        public static ValidationResult CheckMotorFreqConvCombinationConstraints(this IReadOnlyList<MotorConverterConfCombination> configurationCombinationConstraints)
        {
            if (configurationCombinationConstraints != null && configurationCombinationConstraints.Any())
            {
                return SeverityHelpers.GetHighestSeverityAsValidationResult(configurationCombinationConstraints.Select(x => x.MessageSeverity));
            }
            else
            {
                return ValidationResult.Ok;
            }
        }
        #endregion
    }
}
