/*
 * Reports when the motor chosen for a frequency converter does not allow VPM. The validation state
 * is read from "ValFreqConv_VS" as in the other converter rules, but CreateTstCalculationResult
 * ignores it and looks only at the VPM part of the stored dimensioning status.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    /// <summary>
    /// Rule for checking whether a selected motor is incompatible with VPM
    /// </summary>
    public class FreqConvVpmErrorValidationRules : ValidationTriggeredRuleBase
    {
        public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId };
        public override ExtensibleGroupType ExtGroupType => null;
        public override string Name => GetType().Name;
        public override Guid RuleId => Guid.Parse("6c3adddd-66f1-11e7-9598-0800200c9a66");
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string>(1) { "ValFreqConv_VS" };
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue(businessObjectId, "ValFreqConv_VS", out int validationState))
            {
                return (ValidationState)validationState;
            }
            // Undefined is returned when the key is absent or holds no int.
            return ValidationState.Undefined;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // default values => VS Ok
            var message = string.Empty;
            var title = "ID_ValidationFreqConv";
            var resultType = CalculationResultType.Ok;

            // The extra null test covers a stored entry that deserializes to null; in that case
            // the Ok default is returned.
            if (storage.TryGetValue(businessObjectId, "ValFreqConv_DimState", out FreqConvDimensioningStatus fcDimensionigState) && fcDimensionigState != null)
            {
                // The null-conditional makes this a nullable result: it is null when
                // DimensioningStatusVpm is missing.
                var freqConvOk_MotorAllowsVPM = fcDimensionigState.DimensioningStatusVpm?.Ok_MotorAllowsVpm;

                // Comparing against a null value is false, so a missing VPM status gives no
                // message, as do Ok and Warning.
                if (ValidationResult.Error == freqConvOk_MotorAllowsVPM)
                {
                    title = "ID_MsgError_VPMNotSupported";
                    message = "ID_MsgErrorMotorVPMNotAllowed";
                    // Inside this branch the value is Error, so the base helper maps Error to the
                    // result type; DimensioningStatusVpm is known to be non-null here.
                    resultType = GetTstCalculationResultTypeForValidationResult(fcDimensionigState.DimensioningStatusVpm.Ok_MotorAllowsVpm);
                }
            }
            return new TstCalculationResult(title, message, resultType);
        }
    }
}
