/*
 * Reports the motor module maximum-speed check for sizer devices. GetValidationState reads
 * "ValidationState_MoMo" as an int and casts it to ValidationState. CreateTstCalculationResult
 * does not use that state: when "ValidationDimensioningState_MoMo" holds a DimensioningStatus,
 * CommonMotorModuleRuleHelper.CheckMaxSpeed supplies the title, message and result type.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
	/// <summary>
	/// Validates the motor module against the maximum speed.
	/// </summary>
	public class MotorModuleMaxSpeedErrorRule : ValidationTriggeredRuleBase
	{
		public override string Name => GetType().Name;

		public override Guid[] DeviceorGroupTypeGuid => [MotorModuleDeviceType.SizerDeviceTypeId];

		public override ExtensibleGroupType ExtGroupType => null;

		public override Guid RuleId => Guid.Parse("8A6CBFE8-8CBB-4C75-A743-F54C668830B6");

		public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> {
			"ValidationState_MoMo"
		};

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
			// FirstOrDefault picks the single listed name, "ValidationState_MoMo", and any stored
			// int is cast to ValidationState without a range check.
			if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int stateAsInt))
			{
				return (ValidationState)stateAsInt;
			}
			// A missing stored value yields Undefined.
			return ValidationState.Undefined;
		}

		protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
		{
			// These defaults are returned unchanged when no dimensioning status is stored: the
			// generic title, an empty message and Ok.
			var message = string.Empty;
			var title = "ID_ValidationMotorModule";
			var calculationResultType = CalculationResultType.Ok;

			if (storage.TryGetValue(businessObjectId, "ValidationDimensioningState_MoMo", out Shared.Converter.DomainModel.Common.Validation.DimensioningStatus dimensioningStatus))
			{
				(title, message, calculationResultType) = CommonMotorModuleRuleHelper.CheckMaxSpeed(dimensioningStatus);
			}
			return new TstCalculationResult(title, message, calculationResultType);
		}
	}
}
