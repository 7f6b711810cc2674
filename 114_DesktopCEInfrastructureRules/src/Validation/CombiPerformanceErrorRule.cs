/*
 * Reports an error for a control unit when any axis in its stored frequency-limit validation
 * result failed the combi performance check. GetValidationState casts the integer stored under
 * AxisFrequencyLimitValidationState to ValidationState and falls back to Valid.
 * CreateTstCalculationResult separately loads the AxisFrequencyLimitValidationResult object and
 * scans its AxisValidations. CurrentControllerCycleClockErrorRule reads the same two keys and
 * differs only in the field it checks and its message keys.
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
    public class CombiPerformanceErrorRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("CA50C587-5AFF-4171-A99A-6AE69E6FEA7E");

        /// <summary>
        /// Capacity 1 matches the single key; the list is rebuilt on every read.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string>(1) { "AxisFrequencyLimitValidationState" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
            {
                // The cast does no range check, so a stored integer with no named ValidationState
                // member passes through unchanged.
                return (ValidationState)validationState;
            }

            return ValidationState.Valid;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            var calcResultTitle = string.Empty;
            var calcResultDetails = string.Empty;
            var calcResultType = CalculationResultType.Info;

            // A missing result object yields the same empty Info result as a result with no
            // failing axis. The validationState argument is not used.
            if (!storage.TryGetValue<AxisFrequencyLimitValidationResult>
                    (businessObjectId, "AxisFrequencyLimitValidationResult",
                        out var validationResult)) return new TstCalculationResult(calcResultTitle, calcResultDetails, calcResultType);

            // One failing axis is enough for the error; an empty AxisValidations list gives Info.
            // For example, axes with Ok and Error give an Error result.
            if (validationResult.AxisValidations.Any(x => x.CombiPerformanceValidation == ValidationResult.Error))
            {
                calcResultTitle = "Sizer_ID_CU_CombiNonCompatiblePerformanceError_Title";
                calcResultDetails = "Sizer_ID_CU_CombiNonCompatiblePerformanceError_Message";
                calcResultType = CalculationResultType.Error;
            }

            return new TstCalculationResult(calcResultTitle, calcResultDetails, calcResultType);
        }
    }
}
