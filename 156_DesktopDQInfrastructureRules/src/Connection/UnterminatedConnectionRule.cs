/*
 * Reports an Error when any validated connection lacks an endpoint or a port, and Ok otherwise.
 * The base class supplies the list only after a Done validation.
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
    public sealed class UnterminatedConnectionRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(UnterminatedConnectionRule);

        public override Guid RuleId => Guid.Parse("6C3D2EFE-66F1-11E7-9598-0800200C9A66");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            // Either flag alone is enough. For example, a connection with MissingPort set and
            // MissingEndpoint clear still triggers the Error.
            if (validatedConnections.Any(x => x.ValidationFlags.MissingEndpoint || x.ValidationFlags.MissingPort))
            {
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title", "ID_DriveCliqValidationErrorMessage_UnterminatedConnection",
                    CalculationResultType.Error);
            }

            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }
    }
}
