/*
 * Reports the limit on high-performance axes per CPU for a control electronics group, using
 * validation data kept in persistent storage. The stored integer supplies the ValidationState. The
 * stored JSON ControlElectronicsValidationResult supplies the details. A message is built only
 * when MaxHighPerformanceAxis is Error; a missing entry, null JSON or any other outcome gives an
 * empty result of type Unknown.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup
{
    public class MaxHighPerformanceAxisPerCPURule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlElectronicsGroupType.ControlElectronicsGroupTypeId };
        public override ExtensibleGroupType ExtGroupType => ControlElectronicsGroupType.GetInstance();

        public override Guid RuleId => Guid.Parse("726C1E24-CB9B-4D97-BCEE-5EDF39BFE9FD");

        /// <summary>
        /// GetValidationState uses only the first name here as its storage key.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ControlElectronicsValidationState" };

        public MaxHighPerformanceAxisPerCPURule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // The stored integer is cast to ValidationState; when the key is absent, the state is
            // Undefined.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int value))
                return (ValidationState)value;

            return ValidationState.Undefined;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // The key is the result type's name as produced by nameof.
            if (storage.TryGetValue(businessObjectId, nameof(ControlElectronicsValidationResult), out string controlElectronicsValidationResult))
            {
                var validationResult = JsonConvert.DeserializeObject<ControlElectronicsValidationResult>(controlElectronicsValidationResult);
                // The null check comes first, so JSON that deserializes to null never reaches the
                // field access.
                if (validationResult != null && validationResult.MaxHighPerformanceAxis == ValidationResult.Error)
                {
                    return GetTstCalculationResultForValidationResult(validationResult);
                }
            }
            return new TstCalculationResult(string.Empty, string.Empty, Cyravex.Plugin.CalculationResultType.Unknown);
        }

        private TstCalculationResult GetTstCalculationResultForValidationResult(ControlElectronicsValidationResult result)
        {
            // The detail template is loaded before the branch and is used only when the limit is
            // not zero.
            var descriptiveText = _globalization.GetTranslatedText("Sizer_ID_CE_HighPerformanceAxisPerCPU_Detail", _globalization.GetCurrentCulture(), true);

            string evalText;

            // A limit of zero means the not-allowed text is used in place of a number.
            if (result.MaxAssignableHighPerformanceAxis == 0)
            {
                evalText = _globalization.GetTranslatedText("Sizer_ID_CE_HighPerformanceAxisPerCPU_NotAllowed", _globalization.GetCurrentCulture(), true);
            }
            else
            {
                // A limit of 2 fills the template's first placeholder with 2.
                evalText = string.Format(descriptiveText, result.MaxAssignableHighPerformanceAxis);
            }

            // The result type is derived from the same MaxHighPerformanceAxis value that passed
            // the Error check.
            var tstResult = GetTstCalculationResultTypeForValidationResult(result.MaxHighPerformanceAxis);

            // The title is passed as an untranslated resource key.
            return new TstCalculationResult("Sizer_ID_CE_HighPerformanceAxisPerCPU_Title", evalText, tstResult);
        }
    }
}
