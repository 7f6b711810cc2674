/*
 * Produces the validation message on the combined-product limit of a control electronics group. It
 * reads two entries stored for the business object: an integer ValidationState and a
 * ControlElectronicsValidationResult saved as JSON under its type name. A text result is built
 * only when MaxCombiAssignment in that JSON is Error. Otherwise the rule returns an empty result
 * of type Unknown.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Commons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup
{
    public class MaxCombiProductsRule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlElectronicsGroupType.ControlElectronicsGroupTypeId };
        public override ExtensibleGroupType ExtGroupType => ControlElectronicsGroupType.GetInstance();

        /// <summary>
        /// A fresh Guid is parsed from the constant each time; its value is unique among these
        /// rules.
        /// </summary>
        public override Guid RuleId => Guid.Parse("BA7DE844-C06D-487C-B97D-3EFB0C2119C5");

        public MaxCombiProductsRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// A new array is created on each access, and GetValidationState reads only its first
        /// element.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ControlElectronicsValidationState" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // The stored integer is cast straight to ValidationState; if no value exists, the
            // result is Undefined.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int value))
                return (ValidationState)value;

            return ValidationState.Undefined;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            if (storage.TryGetValue(businessObjectId, nameof(ControlElectronicsValidationResult), out string controlElectronicsValidationResult))
            {
                // Newtonsoft.Json can return null here, and the check below handles that case.
                var validationResult = JsonConvert.DeserializeObject<ControlElectronicsValidationResult>(controlElectronicsValidationResult);

                if (validationResult != null)
                {
                    // Only an Error on the combi check continues; every other path reaches the
                    // empty Unknown result.
                    if (validationResult.MaxCombiAssignment == ValidationResult.Error)
                    {
                        return GetTstCalculationResultForValidationResult(validationResult);
                    }
                }
            }
            return new TstCalculationResult(string.Empty, string.Empty, Cyravex.Plugin.CalculationResultType.Unknown);
        }

        private TstCalculationResult GetTstCalculationResultForValidationResult(ControlElectronicsValidationResult result)
        {
            var validationResult = GetTstCalculationResultTypeForValidationResult(result.MaxCombiAssignment);

            // A MaxCombiProducts of zero uses the combi-not-supported text and no number.
            if (result.MaxCombiProducts == 0)
            {
                return new TstCalculationResult(
                    "Sizer_ID_CE_ValidationMaxCombiProductsTitle",
                    _globalization.GetTranslatedText("Sizer_ID_CE_ValidationCombiNotSupported", _globalization.GetCurrentCulture(), true),
                    validationResult);
            }

            // The limit fills the first placeholder of the translated template; for example, 3
            // shows as 3. The current culture is read at call time.
            var valString = string.Format(_globalization.GetTranslatedText("Sizer_ID_CE_ValidationMaxCombiProductsMessage", _globalization.GetCurrentCulture(), true), result.MaxCombiProducts);

            // The title is handed over as a resource key, and the message is already translated.
            return new TstCalculationResult(
                "Sizer_ID_CE_ValidationMaxCombiProductsTitle",
                valString,
                validationResult);
        }
    }

}
