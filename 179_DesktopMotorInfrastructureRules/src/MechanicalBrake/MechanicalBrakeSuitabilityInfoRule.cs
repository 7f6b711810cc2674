/*
 * Produces informational notes about the mechanical brake check for rotary motors and drive
 * systems. The validation state comes from the int stored under "ValMotor_VS", cast to
 * ValidationState, or Undefined when absent. CreateTstCalculationResult reads the stored
 * MechanicalBrakeCheckStatus and picks at most one Info message. In order, it checks for
 * suitability not performed, then applicability Ok with sinusoidal torque, then applicability Ok
 * otherwise.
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
	public sealed class MechanicalBrakeSuitabilityInfoRule : ValidationTriggeredRuleBase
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

		public override Guid RuleId { get { return Guid.Parse("a271745a-08c6-47c2-b046-98ffe30e198c"); } }

		public override IReadOnlyList<string> RelevantStoragePropertyNames
		{
			get { return new List<string>() {"ValMotor_VS"}; }
		}

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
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
				// Checked first, so a check that was not performed yields only this note, whatever
				// its applicability says.
				if (!mechanicalBrakeCheckStatus.BrakeSuitabilityPerformed)
				{
					title = "ID_BrakingSuitability";
					message = "ID_MsgMotorBrakingSuitability";
					type = CalculationResultType.Info;
				}
				else if (mechanicalBrakeCheckStatus.Ok_Applicability == ValidationResult.Ok && mechanicalBrakeCheckStatus.IsTorqueSinusoidal)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgInfoBrake_TiltingNotSupported";
					type = CalculationResultType.Info;
				}
				else if (mechanicalBrakeCheckStatus.Ok_Applicability == ValidationResult.Ok)
				{
					title = "ID_ValidationMotorAgainstTheMechanicalBrake";
					message = "ID_MsgInfoBrake_NoMechanics";
					type = CalculationResultType.Info;
				}
			}

			// Applicability other than Ok, or no stored status, leaves title and message empty
			// with the zero type.
			return new TstCalculationResult(title, message, type);
		}
	}
}
