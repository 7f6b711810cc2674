/*
 * Reports an error for a control unit when any axis in its stored frequency-limit validation
 * result failed the controller cycle clock check. GetValidationState casts the integer under
 * AxisFrequencyLimitValidationState to ValidationState, or returns Valid when it is absent.
 * CreateTstCalculationResult loads the AxisFrequencyLimitValidationResult object independently of
 * that state. It then scans each axis entry. It shares both storage keys with
 * CombiPerformanceErrorRule, so one stored validation result feeds both rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class CurrentControllerCycleClockErrorRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };
        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("1B9AE745-30D4-463B-A634-A68AC9C20A34");

        /// <summary>
        /// Single key, rebuilt on each read; GetValidationState uses its first entry.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string>(1) { "AxisFrequencyLimitValidationState" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
            {
                // No range check: any stored integer is cast as is.
                return (ValidationState)validationState;
            }

            return ValidationState.Valid;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            var calcResultTitle = string.Empty;
            var calcResultDetails = string.Empty;
            var calcResultType = CalculationResultType.Info;

            // Without a stored result the rule returns an empty Info result, just as when no axis
            // fails. The validationState argument is ignored.
            if (!storage.TryGetValue<AxisFrequencyLimitValidationResult>
                    (businessObjectId, "AxisFrequencyLimitValidationResult",
                        out var validationResult)) return new TstCalculationResult(calcResultTitle, calcResultDetails, calcResultType);

			// Only ControllerCycleClockValidation is examined. For example, three axes where only
			// the second reports Error give an Error result, while an empty axis list gives Info.
			if (validationResult.AxisValidations.Any(x => x.ControllerCycleClockValidation == ValidationResult.Error))
            {
                calcResultTitle = "Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Title";
                calcResultDetails = "Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Message";
                calcResultType = CalculationResultType.Error;
            }

            return new TstCalculationResult(calcResultTitle, calcResultDetails, calcResultType);
        }
    }
}
