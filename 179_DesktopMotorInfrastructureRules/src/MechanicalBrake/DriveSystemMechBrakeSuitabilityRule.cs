/*
 * Reports an error for a drive system when the shared mechanical brake check status shows a failed
 * gravitational torque, braking energy or rotor speed check, naming one failure per result.
 * GetValidationState takes the drive system validation property as an int cast to ValidationState,
 * with Valid when it is unset. CreateTstCalculationResult reads the MechanicalBrakeCheckStatus
 * stored under the same business object id. It walks four flags in a fixed priority order and
 * stops at the first one that is Error.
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
    public sealed class DriveSystemMechBrakeSuitabilityRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        /// <summary>
        /// The rule is registered for the drive system device type only.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] {DriveSystemDeviceType.SizerDeviceTypeId};
        public override ExtensibleGroupType ExtGroupType => null;
        public override Guid RuleId => Guid.Parse("6C3DA43A-66F1-11E7-9598-0800200C9A66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string>(1)
            {
                "ValDriveSystem_VS"
            };

        protected override ValidationState GetValidationState(IPersistentStorage storage,
                                                              string businessObjectId)
        {
            // The only entry of RelevantStoragePropertyNames is the key. The stored int is cast
            // directly, so no range check is applied to it.
            if (storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames.FirstOrDefault(),
                                    out int value))
            {
                return (ValidationState) value;
            }
            else return ValidationState.Valid; // Default value if the property is not set
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                           string businessObjectId,
                                                                           ValidationState validationState)
        {
            // These defaults make a missing status object, or one with no failing flag among the
            // four, produce an Ok result with empty message and arguments.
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
                // The else-if chain sets priority: gravitational torque, then braking energy, then
                // rotor speed at brake delay, then rotor speed at brake activation. For example,
                // if braking energy and rotor speed at activation are both Error, the arguments
                // are ID_MsgErrorBrakingEnergy. The activation failure is not reported until
                // braking energy no longer fails.
                if (status.Ok_GravitationalTorque == ValidationResult.Error)
                {
                    resultMessage = "ID_ValidationMotorAgainstTheMechanicalBrake";
                    resultArguments = "ID_MsgErrorBrake_GravitationalTorque";
                    // All four failures use Error severity, unlike the Warning used by the
                    // deceleration and gearbox rules.
                    resultType = CalculationResultType.Error;
                }
                else if (status.Ok_BrakingEnergy == ValidationResult.Error)
                {
                    resultMessage = "ID_ValidationMotorAgainstTheMechanicalBrake";
                    resultArguments = "ID_MsgErrorBrakingEnergy";
                    resultType = CalculationResultType.Error;
                }
                else if (status.Ok_RotorSpeedAtBrakeDelay == ValidationResult.Error)
                {
                    // Rotor speed at brake delay is checked before rotor speed at brake
                    // activation, so it wins when both are Error.
                    resultMessage = "ID_ValidationMotorAgainstTheMechanicalBrake";
                    resultArguments = "ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeDelay";
                    resultType = CalculationResultType.Error;
                }
                else if (status.Ok_RotorSpeedAtBrakeActivation == ValidationResult.Error)
                {
                    resultMessage = "ID_ValidationMotorAgainstTheMechanicalBrake";
                    resultArguments = "ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeActivation";
                    resultType = CalculationResultType.Error;
                }
            }

            // Message and arguments are localisation ids. The message id is shared by all four
            // failures, and the arguments id tells them apart.
            return new TstCalculationResult(resultMessage, resultArguments, resultType);
        }
    }
}
