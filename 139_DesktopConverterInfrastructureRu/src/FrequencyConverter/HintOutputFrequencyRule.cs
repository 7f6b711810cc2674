/*
 * Lists the speed control modes that the frequency converter's output frequency cannot support, as
 * one translated Info message. Any validation state other than Valid gives the generic converter
 * error. For Valid, the serialized list under "ValFreqConv_NotSupportedControlModes" is
 * deserialized, and each mode is translated and inserted into a translated message template. The
 * title stays a text identifier, but the message is already final text. That is why this rule
 * needs the injected ISizerGlobalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.Globalization.EnumTexts;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    /// <summary>
    /// Evaluates the validation state of converter output frequency 
    /// and produces a result in form of UI message
    /// </summary>
    public sealed class HintOutputFrequencyRule : ValidationTriggeredRuleBase
    {
        /// <summary>
        /// Supplies the current culture and the translated texts for both the mode names and the
        /// message template.
        /// </summary>
        private readonly ISizerGlobalization _globalization;

        #region Properties

        /// <inheritdoc />
        public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId };

        /// <inheritdoc />
        public override ExtensibleGroupType ExtGroupType => null;

        /// <inheritdoc />
        public override string Name => GetType().Name;

        /// <inheritdoc />
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };

        /// <inheritdoc />
        public override Guid RuleId => Guid.Parse("6c3a96ef-66f1-11e7-9598-0800200c9a66");

        #endregion Properties

        #region Methods

        /// <summary>
        /// Declare your constructor and use DI
        /// </summary>
        public HintOutputFrequencyRule(ISizerGlobalization globalization)
        {
            // The constructor stores the injected service without a null check; it is first used
            // when a message is built.
            _globalization = globalization;
        }

        /// <inheritdoc />
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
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

            // In effect, any state other than Valid, including Undefined, gives the generic error.
            if (ValidationState.Valid != validationState && ValidationState.Valid != validationState)
            {
                message = "ID_MsgErrorValidationFreqConv";
                resultType = CalculationResultType.Error;
            }
            else if (ValidationState.Valid == validationState)
            {
                // When the key is missing, or holds no string, the Ok default is returned.
                if (storage.TryGetValue(businessObjectId, "ValFreqConv_NotSupportedControlModes", out string notSupportedControlModes))
                {
                    // The stored value is a serialized list of TechnologySpeedControlMode values.
                    var unsupportedModes = SerializationHelperCommons.DeserializeData<List<TechnologySpeedControlMode>>(notSupportedControlModes);

                    // A null result from deserialization, or an empty list, leaves the Ok default
                    // with no message.
                    if (unsupportedModes != null && unsupportedModes.Any())
                    {
                        // Each mode's text identifier is translated in the current culture and the
                        // names are joined with ", ". For example, two modes give "A, B" as the
                        // inserted text.
                        var unsupportedModesText = string.Join(", ", unsupportedModes.Select(x => _globalization.GetTranslatedText(x.GetTextId(), _globalization.GetCurrentCulture(), true)));
                        // The translated template is expected to contain a {0} placeholder, which
                        // receives the joined mode names.
                        message = string.Format(_globalization.GetTranslatedText("ID_MsgFreqConvOutputFrequencySuitability", _globalization.GetCurrentCulture(), true), unsupportedModesText);
                        // The title stays an untranslated identifier, unlike the message built
                        // above.
                        title = "ID_FrequencyConverter_OutputFrequency_Suitability";
                        resultType = CalculationResultType.Info;
                    }
                }
            }
            return new TstCalculationResult(title, message, resultType);
        }

        #endregion Methods
    }
}
