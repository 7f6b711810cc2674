/*
 * Reports the overall calculation status of sizer motor modules. GetValidationState reads
 * "ValidationState_MoMo" as an int and casts it to ValidationState. CreateTstCalculationResult
 * maps any non-Valid state to a general error. For Valid, it asks
 * CommonMotorModuleRuleHelper.CheckStatus to judge the stored "ValidationDimensioningState_MoMo".
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
	/// <summary>
	/// Validates motor module calculation status.
	/// </summary>
	public sealed class MotorModuleStatusValidationRule : ValidationTriggeredRuleBase
	{
		public override string Name => GetType().Name;

		public override Guid[] DeviceorGroupTypeGuid => [MotorModuleDeviceType.SizerDeviceTypeId];

		public override ExtensibleGroupType ExtGroupType => null;

		public override Guid RuleId => Guid.Parse("16200D06-85C4-4087-A304-66BEA7A6D040");

		public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> {
			"ValidationState_MoMo"
		};

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
			// The stored int is cast without a range check.
			if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int stateAsInt))
			{
				return (ValidationState)stateAsInt;
			}
			// A missing value gives Undefined, which then takes the general error branch, because
			// it is not Valid.
			return ValidationState.Undefined;
		}

		protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
		{
			// These defaults mean Ok with an empty message.
			var message = string.Empty;
			var title = "ID_ValidationMotorModule";
			var calculationResultType = CalculationResultType.Ok;

			// Any state other than Valid, including Failed and NotEvaluated, gives the
			// general motor module error; only Valid goes on to the detailed status check.
			if (ValidationState.Valid != validationState)
			{
				message = "ID_MsgErrorValidationMotorModule";
				calculationResultType = CalculationResultType.Error;
			}
			else if (storage.TryGetValue(businessObjectId, "ValidationDimensioningState_MoMo", out DimensioningStatus dimensioningStatus))
			{
				(title, message, calculationResultType) = CommonMotorModuleRuleHelper.CheckStatus(dimensioningStatus);
			}
			// A Valid state with no stored dimensioning status still returns Ok with an empty
			// message.
			return new TstCalculationResult(title, message, calculationResultType);
		}
	}
}
