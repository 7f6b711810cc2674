/*
 * Turns a Valid frequency converter state into a braking resistor suitability hint. The hint is
 * based on the braking resistor validation type stored in the dimensioning status. A state other
 * than Valid gives the same generic error as the main converter status rule. When the state is
 * Valid, the braking resistor entry of "ValFreqConv_DimState" picks one of two Info messages, and
 * every other case keeps the Ok default.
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
    /// Evaluates the validation state of BrakingResistor 
    /// and produces a result in form of UI message
    /// </summary>
    public sealed class HintBrakingResistorSuitabilityRule : ValidationTriggeredRuleBase
    {
        /// <inheritdoc />
        public override string Name => GetType().Name;

        /// <inheritdoc />
        public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId };

        /// <inheritdoc />
        public override ExtensibleGroupType ExtGroupType => null;

        /// <inheritdoc />
        public override Guid RuleId => Guid.Parse("1d8d41f1-10b0-4d77-bfa8-e723bb3dcc26");

        /// <inheritdoc />
        public override IReadOnlyList<string> RelevantStoragePropertyNames
        {
            get { return new List<string>() { "ValFreqConv_VS" }; }
        }

        /// <inheritdoc />
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Undefined is the fallback when "ValFreqConv_VS" is missing, which then leads to the
            // error branch below.
            var freqConvState = ValidationState.Undefined;

            if (storage.TryGetValue(businessObjectId, "ValFreqConv_VS", out int freqConvValidationStateAsInt))
            {
                freqConvState = (ValidationState)freqConvValidationStateAsInt;
            }
            return freqConvState;
        }

        /// <inheritdoc />
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // default values => VS Ok
            var message = string.Empty;
            var title = "ID_ValidationFreqConv";
            var resultType = CalculationResultType.Ok;

            // Any state other than Valid stops here with Error; the dimensioning status is never
            // read in that case.
            if (ValidationState.Valid != validationState)
            {
                message = "ID_MsgErrorValidationFreqConv";
                resultType = CalculationResultType.Error;
            }
            else if (storage.TryGetValue(businessObjectId, "ValFreqConv_DimState", out FreqConvDimensioningStatus fcDimensionigState))
            {
                // The null-conditional guards against a stored entry that is null, and also
                // against one with no braking resistor part; either case leaves the Ok default.
                var ok_BrakingResistor = fcDimensionigState?.BrakingResistor;

                if (ok_BrakingResistor != null)
                {
                    switch (ok_BrakingResistor.BrakingResistorValidationType)
                    {
                        // With validation type None, the hint explains braking resistor
                        // suitability in general.
                        case BrakingResistorValidationType.None:
                            title = "ID_BrakingResistor_Suitability";
                            message = "ID_MsgBrakingResistorSuitability";
                            resultType = CalculationResultType.Info;
                            break;

                        // The braking chopper case uses its own message text under the same
                        // suitability title.
                        case BrakingResistorValidationType.BrakingChopper:
                            title = "ID_BrakingResistor_Suitability";
                            message = "Sizer_ID_BrakingResistorSuitability_BrakingChopper_Message";
                            resultType = CalculationResultType.Info;
                            break;

                        // BrakingResistor and any unlisted type add nothing here. Braking resistor
                        // errors are reported by the main converter status rule instead.
                        case BrakingResistorValidationType.BrakingResistor:
                        default:
                            break;
                    }
                }
            }
            return new TstCalculationResult(title, message, resultType);
        }
    }
}
