/*
 * Reports a Warning when any validated connection has the NoCable flag, and Ok otherwise. The
 * other connection rules report Error instead. The base class supplies the list only after a Done
 * validation.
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
    public sealed class HasConnectionWithoutCableRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(HasConnectionWithoutCableRule);

        public override Guid RuleId => Guid.Parse("7BC1FD0D-E95F-4884-91D6-252E3A4E39C3");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            if (validatedConnections.Any(x => x.ValidationFlags.NoCable))
            {
                // The description identifier speaks of an invalid connection, but the only trigger
                // here is the NoCable flag.
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title", 
                    "ID_DriveCliqValidationMessage_HasInvalidConnection",
                    CalculationResultType.Warning);
            }

            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }
    }
}
