/*
 * Reports the first failing mechanical brake check as an Error for rotary motors and drive
 * systems. GetValidationState casts the int stored under "ValMotor_VS" to ValidationState, or
 * returns Undefined when it is missing. CreateTstCalculationResult reads the stored
 * MechanicalBrakeCheckStatus and walks five checks in a fixed order. The order is gravitational
 * torque, payload deceleration, braking energy, rotor speed at brake delay, then rotor speed at
 * brake activation. Every branch uses the same title and differs only in its message id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel.MechanicalBrake;

namespace Desktop.Motor.Infrastructure.Rules.MechanicalBrake
{
	public sealed class MechanicalBrakeSuitabilityRule : ValidationTriggeredRuleBase
	{
		public override string Name { get { return this.GetType().Name; } }

		public override Guid[] DeviceorGroupTypeGuid
		{
			get
			{
				return new[]
				{
					RotaryMotorDeviceType.SizerDeviceTypeId,
					DriveSystemDeviceType.SizerDeviceTypeId
				};
			}
		}

		public override ExtensibleGroupType ExtGroupType { get { return null; } }

		public override Guid RuleId { get { return Guid.Parse("6C3DA439-66F1-11E7-9598-0800200C9A66"); } }

		public override IReadOnlyList<string> RelevantStoragePropertyNames
		{
			get { return new List<string>() {"ValMotor_VS"}; }
		}

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
			// The same key as the only property name listed above, taken through FirstOrDefault.
			if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int v_s))
			{
				return (ValidationState)v_s;
			}

			return ValidationState.Undefined;
		}

		protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
		{
			var title = string.Empty;
			var message = string.Empty;
			CalculationResultType type = 0;

			if (storage.TryGetValue(businessObjectId, "MechanicalBrakeCheckStatus", out MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus))
			{
				// Only Error counts here; Warning or Undefined results on these checks produce
				// no message.
				if (mechanicalBrakeCheckStatus.Ok_GravitationalTorque == ValidationResult.Error)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgErrorBrake_GravitationalTorque";
					type = CalculationResultType.Error;
				}
				else if (mechanicalBrakeCheckStatus.Ok_DecelerationOfPayload == ValidationResult.Error)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgErrorBrake_DecelerationOfPayload";
					type = CalculationResultType.Error;
				}
				else if (mechanicalBrakeCheckStatus.Ok_BrakingEnergy == ValidationResult.Error)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgErrorBrakingEnergy";
					type = CalculationResultType.Error;
				}
				else if (mechanicalBrakeCheckStatus.Ok_RotorSpeedAtBrakeDelay == ValidationResult.Error)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeDelay";
					type = CalculationResultType.Error;
				}
				else if (mechanicalBrakeCheckStatus.Ok_RotorSpeedAtBrakeActivation == ValidationResult.Error)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeActivation";
					type = CalculationResultType.Error;
				}
			}

			// No stored status, or no check at Error, returns an empty title and message with the
			// zero type.
			return new TstCalculationResult(title, message, type);
		}
	}
}
