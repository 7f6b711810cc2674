/*
 * Reports an error when the motor does not allow VPM on a sizer motor module. GetValidationState
 * reads "ValidationState_MoMo" as an int and casts it to ValidationState, but
 * CreateTstCalculationResult does not use that state. Instead it reads the DimensioningStatus
 * stored under "ValidationDimensioningState_MoMo". It switches to the VPM error title and message
 * only when DimensioningStatusVpm.Ok_MotorAllowsVpm is Error.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common.Validation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Converter.Infrastructure.Rules.MotorModule
{
	/// <summary>
	/// Validates motor and motor module when VPM is not allowed.
	/// </summary>
	public class MotorModuleVpmErrorValidationRules : ValidationTriggeredRuleBase
	{
		public override string Name => GetType().Name;

		public override Guid[] DeviceorGroupTypeGuid => [MotorModuleDeviceType.SizerDeviceTypeId];

		public override ExtensibleGroupType ExtGroupType => null;

		public override Guid RuleId => Guid.Parse("0FE49C88-4FB1-41A1-AF91-8EE40A999620");

		public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> {
			"ValidationState_MoMo"
		};

		protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
		{
			// FirstOrDefault picks "ValidationState_MoMo", and a missing value yields Undefined.
			if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int stateAsInt))
			{
				return (ValidationState)stateAsInt;
			}
			return ValidationState.Undefined;
		}

		protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
		{
			// With no stored status, or no VPM error, these defaults come back: the generic title,
			// an empty message and Ok.
			var message = string.Empty;
			var title = "ID_ValidationMotorModule";
			var calculationResultType = CalculationResultType.Ok;

			// The value must be present and also non-null before its VPM part is read.
			if (storage.TryGetValue(businessObjectId, "ValidationDimensioningState_MoMo", out DimensioningStatus dimensioningStatus) && dimensioningStatus is not null)
			{
				// A null DimensioningStatusVpm makes the ?. chain null, so the pattern fails and
				// isErrorVpm is false; any result other than Error also leaves the defaults in
				// place.
				var isErrorVpm = dimensioningStatus.DimensioningStatusVpm?.Ok_MotorAllowsVpm is ValidationResult.Error;
				if (isErrorVpm == true)
				{
					title = "ID_MsgError_VPMNotSupported";
					message = "ID_MsgErrorMotorVPMNotAllowed";
					// The result type is mapped from Ok_MotorAllowsVpm, which is Error in this
					// branch, through the base class's
					// GetTstCalculationResultTypeForValidationResult.
					calculationResultType = GetTstCalculationResultTypeForValidationResult(dimensioningStatus.DimensioningStatusVpm.Ok_MotorAllowsVpm);
				}
			}
			return new TstCalculationResult(title, message, calculationResultType);
		}
	}
}
