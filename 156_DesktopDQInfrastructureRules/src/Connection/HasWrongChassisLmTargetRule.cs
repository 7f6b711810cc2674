/*
 * Reports an Error when any validated connection carries the WrongChassisLineModuleTarget flag,
 * and Ok otherwise. The base class supplies the list only once the stored validation state is
 * Done.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;

using Cyravex.Plugin;

using Shared.Common.Infrastructure.Commons;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Rules.Connection
{
    public sealed class HasWrongChassisLmTargetRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(HasWrongChassisLmTargetRule);

        public override Guid RuleId => Guid.Parse("2ACF8AA6-0E93-4495-9432-A3C23FC643B1");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            if (validatedConnections.Any(x => x.ValidationFlags.WrongChassisLineModuleTarget))
            {
                // The title is the shared validation-message identifier. The description uses the
                // Sizer_ prefix, as the conflict and VSM messages do.
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title", 
                    "Sizer_ID_DriveCliqValidationMessage_WrongChassisLmTarget",
                    CalculationResultType.Error);
            }

            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }
    }
}
