/*
 * Reports an Error when any validated connection carries the ConflictWithPredefined flag, and Ok
 * otherwise. The base class supplies the list only after a Done validation.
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
    public class HasConflictWithPredefinedRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(HasConflictWithPredefinedRule);

        public override Guid RuleId => Guid.Parse("22939FF1-4182-46EB-AE81-2B3AA609F43B");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            // Only the presence of the flag matters. The number of flagged connections never
            // changes the severity or the texts, and an empty list gives Ok.
            if (validatedConnections.Any(x => x.ValidationFlags.ConflictWithPredefined))
            {
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title", "Sizer_ID_DriveCliqValidationMessage_ConflictWithPredefined",
                    CalculationResultType.Error);
            }

            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }
    }
}
