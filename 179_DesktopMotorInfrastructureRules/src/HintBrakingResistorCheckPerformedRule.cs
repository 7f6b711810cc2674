/*
 * Shows an Info hint on a drive system when validation has finished but the braking resistor
 * suitability check was not performed. The validation-triggered base rule drives the flow; this
 * class supplies the validation state read from ValDriveSystem_VS and builds the result for a
 * given state. States other than Done give a CalculationError with the drive system validation
 * message instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    /// Shows hints if braking resistor calculation was not performed.
    /// </summary>
    public sealed class HintBrakingResistorCheckPerformedRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        /// <summary>
        /// Applies only to drive system devices.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { DriveSystemDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => System.Guid.Parse("1d8d4201-10b0-4d77-bfa8-e723bb3dcc26");

        /// <summary>
        /// The single property here is both the trigger and the source of the validation state.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>
                                                                                  {
                                                                                      "ValDriveSystem_VS"
                                                                                  };

        protected override Shared.Common.Infrastructure.Commons.ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Reads the first relevant property, ValDriveSystem_VS, as an int and casts it to
            // ValidationState.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationStateAsInt))
            {
                return (Shared.Common.Infrastructure.Commons.ValidationState)validationStateAsInt;
            }

            // Initial state is missing motor.
            return Shared.Common.Infrastructure.Commons.ValidationState.Uninitialized;
        }

        /// <summary>
        /// Starts from the drive system validation title with None and no description, then
        /// overrides these by state.
        /// </summary>
        protected override TstCalculationResult CreateTstCalculationResult(
            IPersistentStorage storage, string businessObjectId, Shared.Common.Infrastructure.Commons.ValidationState validationState)
        {
            var description = string.Empty;
            var name = "ID_ValidationDriveSystem";
            var calculationResultType = CalculationResultType.None;

            // Any state other than Ok shows the validation error as CalculationError, and the braking
            // resistor check is then not looked at.
            if (Shared.Common.Infrastructure.Commons.ValidationState.Done != validationState)
            {
                description = "ID_MsgErrorValidationDriveSystem";
                calculationResultType = CalculationResultType.CalculationError;
            }
            else
            {
                // Without a stored BrakingResistorCheckStatus the result stays None with the
                // default name.
                if (storage.TryGetValue(businessObjectId, "BrakingResistorCheckStatus", out DriveSystemBrakingResistorDimensioningStatus dimensioningStatus))
                {
                    // A stored null status or a performed check leaves the default name with
                    // None, which clears the hint.
                    if (dimensioningStatus != null && !dimensioningStatus.BrakingResistorSuitabilityPerformed)
                    {
                        description = "ID_MsgBrakingResistorSuitability";
                        name = "ID_BrakingResistor_Suitability";
                        calculationResultType = CalculationResultType.Info;
                    }
                }
            }

            // Example: state Done and a status with BrakingResistorSuitabilityPerformed false give
            // Info with ID_BrakingResistor_Suitability and ID_MsgBrakingResistorSuitability.
            return new TstCalculationResult(name, description, calculationResultType);
        }
    }
}
