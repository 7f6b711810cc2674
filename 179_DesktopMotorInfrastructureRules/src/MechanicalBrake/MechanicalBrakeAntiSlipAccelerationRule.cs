/*
 * Reports a warning when the stored mechanical brake check status marks payload deceleration as an
 * error, for both rotary motors and drive systems. GetValidationState reads the motor validation
 * property as an int and casts it to ValidationState, falling back to Valid when it is missing.
 * CreateTstCalculationResult reads the MechanicalBrakeCheckStatus under the same business object
 * id and never writes to storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;

using Cyravex.Plugin;

using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;

namespace Desktop.Motor.Infrastructure.Rules.MechanicalBrake
{
    public sealed class MechanicalBrakeAntiSlipAccelerationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        /// <summary>
        /// This rule is registered for two device types, unlike the drive-system-only deceleration
        /// rule. The same lookups run for motor ids and drive system ids.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { RotaryMotorDeviceType.SizerDeviceTypeId, DriveSystemDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6C3DCB39-66F1-11E7-9598-0800200C9A66");

        /// <summary>
        /// It is keyed on ValMotor_VS rather than ValDriveSystem_VS, so its validation state
        /// follows the motor validation property even when the device is a drive system.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string>(1)
            {
                "ValMotor_VS"
            };

        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames.FirstOrDefault(),
                                    out int value))
            {
                return (ValidationState)value;
            }
            else return ValidationState.Valid; // Default value if the property is not set
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                           string businessObjectId,
                                                                           ValidationState validationState)
        {
            var resultMessage = string.Empty;
            var resultArguments = string.Empty;
            var resultType = CalculationResultType.Ok;

            // If no status object is stored under this id, the defaults stay and the result is an
            // empty Ok.
            if (storage.TryGetValue(businessObjectId,
                                    "MechanicalBrakeCheckStatus",
                                    out MechanicalBrakeCheckStatus status))
            {
                // The condition and message match those of
                // DriveSystemMechBrakeAntiSlipAccelerationRule. A drive system with this flag set
                // can therefore receive the same warning from both rules, each under its own
                // RuleId.
                if (status.Ok_DecelerationOfPayload == ValidationResult.Error)
                {
                    resultMessage = "ID_ValidationMotorAgainstTheMechanicalBrake";
                    resultArguments = "ID_MsgErrorBrake_Deceleration_Exceeds_Limit";
                    resultType = CalculationResultType.Warning;
                }
            }

            return new TstCalculationResult(resultMessage, resultArguments, resultType);
        }
    }
}
