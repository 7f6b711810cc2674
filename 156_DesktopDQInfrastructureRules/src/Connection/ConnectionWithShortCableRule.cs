/*
 * Reports an Error when any validated connection carries the ShortCable flag, and Ok otherwise.
 * The base class calls this rule only with a deserialized list, and only once validation is Done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.DQ.DomainModel;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.Infrastructure.Rules.Connection
{
    public sealed class ConnectionWithShortCableRule : ConnectionValidationRuleBase
	{
        public override string Name => nameof(ConnectionWithShortCableRule);

        /// <summary>
        /// Builds a new Guid from the literal on every access.
        /// </summary>
        public override Guid RuleId => new("560A0344-BFFF-4B04-A217-C64DD859F871");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
		{
            // Any stops at the first flagged connection, and an empty list yields Ok. The result
            // is the same whether one connection or many are flagged.
            if (validatedConnections.Any(x => x.ValidationFlags.ShortCable))
			{
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title", 
                    "ID_DriveCliqValidationMessage_ShortCable",
                    CalculationResultType.Error);
            }

            return new TstCalculationResult(String.Empty, String.Empty, CalculationResultType.Ok);
        }
    }
}
