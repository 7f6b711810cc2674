/*
 * Reports an Error when some validated connection has the WrongVsmTarget flag, and Ok otherwise.
 * It chooses between two description identifiers by checking whether the flagged connection joins
 * a VSM to a frequency converter with CIM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DQ.DomainModel;

namespace Desktop.DQ.Infrastructure.Rules.Connection
{
    public sealed class HasWrongVsmTargetRule : ConnectionValidationRuleBase
    {
        public override string Name => nameof(HasWrongVsmTargetRule);

        public override Guid RuleId => Guid.Parse("F496523F-3FA9-4ACA-B1DA-4A6DFF5A4951");

        protected override TstCalculationResult CreateTstCalculationResult(IEnumerable<ValidatedDriveCliqConnection> validatedConnections)
        {
            // Only the first flagged connection decides the message text. Later flagged
            // connections are ignored even if they would select the other description.
            var wrongVsmTarget = validatedConnections.FirstOrDefault(x => x.ValidationFlags.WrongVsmTarget);
            if (wrongVsmTarget != null)
            {
                // Both orientations are tested because the VSM may sit at either end. With a VSM
                // on the module end and a frequency converter with CIM on the motor end, the first
                // call is true and the single-axis text is used. With the ends reversed, the
                // second call matches instead.
                return new TstCalculationResult("ID_DriveCliqValidationMessage_Title",
                    (IsSingleAxisVsm(wrongVsmTarget.ModuleEndDevice, wrongVsmTarget.MotorEndDevice) || IsSingleAxisVsm(wrongVsmTarget.MotorEndDevice, wrongVsmTarget.ModuleEndDevice))
                        ? "Sizer_ID_DriveCliqValidationMessage_WrongSingleAxisVsmTarget"
                        : "Sizer_ID_DriveCliqValidationMessage_WrongVsmTarget",
                    CalculationResultType.Error);
            }

            // Reached when no connection carries the flag, which includes an empty list.
            return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Ok);
        }

        // EndpointDevice has one VSM (VSM10); it is a single axis VSM when wired to a frequency converter with CIM,
        // the VSM target of single axis topologies (246 CheckSingleAxisVsmTarget).
        private static bool IsSingleAxisVsm(Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint end, Shared.Common.DomainModel.Commons.DriveCliq.DriveCliqEndpoint otherEnd) =>
            end.EndpointDevice.IsVsm() && otherEnd.EndpointDevice.IsFrequencyConverterWithCim();
    }
}
