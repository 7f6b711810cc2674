/*
 * Reports an Error when any validated connection has the LongEffectiveCableLength flag, and Ok
 * otherwise. The base class supplies that list only after a Done validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.Infrastructure.Rules.Connection
{
    public sealed class LongEffectiveLengthRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(LongEffectiveLengthRule);

        public override Guid RuleId => new("8E1203F8-4D86-47D6-A390-A91C36BBA87E");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            // An empty list, or one with no flagged connection, falls through to Ok with empty
            // texts.
            if (validatedConnections.Any(x => x.ValidationFlags.LongEffectiveCableLength))
            {
                // Unlike the other connection rules, the title is a rule-specific identifier
                // rather than the shared validation-message title.
                return new TstCalculationResult("Sizer_ID_DriveCliq_Rules_LongEffectiveLength",
                    "Sizer_ID_DriveCliqValidationMessage_LongEffectiveLength",
                    CalculationResultType.Error);
            }

            return new TstCalculationResult(String.Empty, String.Empty, CalculationResultType.Ok);
        }
    }
}
