/*
 * Reports a warning for a drive system when the shared mechanical brake check status marks the
 * payload deceleration check as an error. The rules engine base class drives it.
 * GetValidationState turns the stored validation property into a ValidationState.
 * CreateTstCalculationResult builds the message from the MechanicalBrakeCheckStatus stored under
 * the same business object id. This rule only reads storage and never writes to it.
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
    public class DriveSystemMechBrakeAntiSlipAccelerationRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        /// <summary>
        /// The rule is registered for the drive system device type alone, so the business object
        /// ids it receives belong to drive systems.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { DriveSystemDeviceType.SizerDeviceTypeId };
        public override ExtensibleGroupType ExtGroupType => null;
        public override Guid RuleId => Guid.Parse("6C3DCB3A-66F1-11E7-9598-0800200C9A66");

        /// <summary>
        /// The getter builds a new one-item list on every access, and GetValidationState uses its
        /// only entry as the storage key.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string>(1)
            {
                "ValDriveSystem_VS"
            };

        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
            // The stored int is cast straight to ValidationState, so any stored integer passes
            // through unchanged, including one outside the enum's named values.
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
            // These defaults stand unless the deceleration flag is Error. A missing status object,
            // or any other flag value, gives an Ok result with empty message and arguments.
            var resultMessage = string.Empty;
            var resultArguments = string.Empty;
            var resultType = CalculationResultType.Ok;

            // Having a separate, general MechanicalBrakeCheckStatus persistence field sitting in the Drive System lets all following 
            // rules run in any order no matter how exactly their business object ids were built.
            // Normally a "MechanicalBrakeCheckStatusPN (P: persistenceBusinessObjectId; N: callerBusinessObjectId)" field would be necessary.

            if (storage.TryGetValue(businessObjectId,
                                    "MechanicalBrakeCheckStatus",
                                    out MechanicalBrakeCheckStatus status))
            {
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
