/*
 * Reports an Error when any validated connection carries the SocketTypeMismatch flag, and Ok
 * otherwise. The base class supplies the deserialized list only after a Done validation.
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
    public sealed class SocketTypeMismatchRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(SocketTypeMismatchRule);

        /// <summary>
        /// Guid.Parse throws FormatException for a malformed literal, so an edit to this string
        /// fails at first access, not at compile time.
        /// </summary>
        public override Guid RuleId => Guid.Parse("6C3BA853-66F1-11E7-9598-0800200C9A66");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            if (validatedConnections.Any(x => x.ValidationFlags.SocketTypeMismatch))
            {
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title", "ID_DriveCliqValidationErrorMessage_SocketTypeMismatch", 
                    CalculationResultType.Error);
            }

            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }
    }
}
