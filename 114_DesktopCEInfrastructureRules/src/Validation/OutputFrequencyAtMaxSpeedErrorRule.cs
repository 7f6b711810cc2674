/*
 * Reports an output frequency limit error for sizer control unit devices from two stored values.
 * GetValidationState reads the integer "AxisFrequencyLimitValidationState" and casts it to
 * ValidationState, falling back to Undefined. CreateTstCalculationResult reads the stored
 * AxisFrequencyLimitValidationResult and builds the title, message and status from its per-axis
 * checks. Both methods read storage by the business object id they receive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.CE.ApplicationServices.VS_AxisFrequencyLimitValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class OutputFrequencyAtMaxSpeedErrorRule : ValidationTriggeredRuleBase
    {
        #region Properties

        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("C82E0AFA-FADC-4EA3-82FF-B671BA3B5F81");

        /// <summary>
        /// Builds a new one-item list on every read; GetValidationState depends on this name being
        /// the first entry.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(1)
                                                                              {
                                                                                  "AxisFrequencyLimitValidationState"
                                                                              };

        #endregion

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (
                storage.TryGetValue(businessObjectId,
                                    RelevantStoragePropertyNames.FirstOrDefault(),
                                    out int validationState))
            {
                // The stored int is cast straight to the enum; whether a value is stored, not what
                // it holds, decides between this branch and Undefined.
                return (ValidationState)validationState;
            }

            return ValidationState.Undefined;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                           string businessObjectId,
                                                                           ValidationState validationState)
        {
            // These defaults yield an empty result with status None when nothing is stored or no
            // axis fails.
            var title = string.Empty;
            var message = string.Empty;
            CalculationResultType status = CalculationResultType.None;

            if (
                storage.TryGetValue(businessObjectId,
                                    "AxisFrequencyLimitValidationResult",
                                    out AxisFrequencyLimitValidationResult axisValidationResult))
            {
                // Example: three axes with one OutputFrequencyValidation of Error give an Error
                // result; if none of the axes is Error, the defaults stay.
                if (axisValidationResult
                    .AxisValidations
                    .Any(x => x.OutputFrequencyValidation == ValidationResult.Error))
                {
                    title = "Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Title";
                    message = "Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Message";
                    status = CalculationResultType.Error;
                }
            }

            return new TstCalculationResult(title, message, status);
        }
    }
}
