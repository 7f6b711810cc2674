/*
 * Validation rule for rotary motors and drive systems that warns when the stored efficiency-class
 * check of the dimensioning specs is a Warning. It takes its validation state from ValMotor_VS for
 * both device types. It reads the dimensioning specs only when that state is Done.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;

using Shared.Motor.DomainModel;
using Desktop.Motor.PlugIn.Types;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    /// This rule reports a warning when the efficiency class of the motor does not fulfil the dimensioning specifications
    /// </summary>
    public sealed class EfficiencyClassStatusValidationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => [RotaryMotorDeviceType.SizerDeviceTypeId, DriveSystemDeviceType.SizerDeviceTypeId];

        public override ExtensibleGroupType ExtGroupType => null;

        //! Unique identifier.
        public override Guid RuleId => Guid.Parse("6c3a6fdc-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        [
            "ValMotor_VS"
        ];

        /// <summary>
        /// Casts the stored int to ValidationState. A missing ValMotor_VS entry gives
        /// Uninitialized, which the result method reports as a CalculationError.
        /// </summary>
        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, "ValMotor_VS", out int resultState))
            {
                return (ValidationState)resultState;
            }
            return ValidationState.Uninitialized;
        }
        
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                          string businessObjectId,
                                                                          ValidationState validationState)
        {
            // These start as an Ok result with empty texts, which is what returns when the state
            // is Done and no warning applies.
            var message = string.Empty;
            var messageId = string.Empty;
            var tstCalcResultType = CalculationResultType.Ok;

            // Any state other than Done is reported as a motor validation error.
            if (validationState != ValidationState.Done)
            {
                // Only messageId is filled here: message stays empty and the efficiency class is
                // not read.
                messageId = "ID_MsgErrorValidationMotor";
                tstCalcResultType = CalculationResultType.CalculationError;
            }
            else 
            {
                // Efficiency class not suitable (all IE, IEC conditions not fulfilled)
                if (GetOkEfficiencyClass(storage, businessObjectId).Equals(ValidationResult.Warning))
                {
                    message = "ID_ValidationMotorAgainstDimensioning";
                    messageId = "ID_MsgWarningValidationDimSpecsEffeciencyClass";
                    tstCalcResultType = CalculationResultType.Warning;
                }
            }
            return new TstCalculationResult(message, messageId, tstCalcResultType);
        }

        /// <summary>
        /// Returns Irrelevant when no dimensioning specs are stored, so a motor without specs never
        /// gets the efficiency-class warning.
        /// </summary>
        private ValidationResult GetOkEfficiencyClass(IPersistentStorage storage, string businessObjectId)
        {
            var okEfficiencyClass = ValidationResult.Irrelevant;
            if (storage.TryGetValue(businessObjectId, "DimensioningStatusDimensioningSpecs",
                    out MotorDimensioningStatusDimensioningSpecs dimSpecsStatus))
            {
                okEfficiencyClass = dimSpecsStatus.Ok_EfficiencyClass;
            }
            return okEfficiencyClass;
        }
    }
}
