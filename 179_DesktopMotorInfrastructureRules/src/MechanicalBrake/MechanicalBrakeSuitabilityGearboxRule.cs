/*
 * Raises an error for rotary motors and drive systems when the stored mechanical brake check
 * reports Warning for braking torque at the gearbox output. GetValidationState reads the int under
 * "ValMotor_VS", the only entry of RelevantStoragePropertyNames, and casts it to ValidationState,
 * falling back to Undefined. CreateTstCalculationResult reads the MechanicalBrakeCheckStatus
 * stored for the same business object. Title and message stay empty, with a zero type, unless that
 * one check matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.DomainModel.MechanicalBrake;

namespace Desktop.Motor.Infrastructure.Rules.MechanicalBrake
{
	public class MechanicalBrakeSuitabilityGearboxRule : ValidationTriggeredRuleBase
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

		public override Guid RuleId { get { return Guid.Parse("6C3D7D16-66F1-11E7-9598-0800200C9A66"); } }

		public override IReadOnlyList<string> RelevantStoragePropertyNames
		{
			get { return new List<string>() {"ValMotor_VS"}; }
		}

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
			// FirstOrDefault picks "ValMotor_VS", so changing the property list also changes which
			// key is read here.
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

			// A missing status gives the same empty result as a check that does not match.
			if (storage.TryGetValue(businessObjectId, "MechanicalBrakeCheckStatus", out MechanicalBrakeCheckStatus mechanicalBrakeCheckStatus))
			{
				// An Warning result on this check is deliberately raised to an Error result
				// here; Error and Ok produce nothing from this rule.
				if (mechanicalBrakeCheckStatus.Ok_BrakingTorqueAtGearboxOutput == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgErrorBrakingTorqueAtGearboxOutput";
					type = CalculationResultType.Error;
				}
			}

			return new TstCalculationResult(title, message, type);
		}
	}
}
