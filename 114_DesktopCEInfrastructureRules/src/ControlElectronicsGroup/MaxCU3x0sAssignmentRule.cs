/*
 * Builds the message for the CU3x0 assignment limit of a control electronics group from validation
 * data already held in persistent storage. Both overrides look up storage by business object id:
 * GetValidationState reads an integer state, and CreateTstCalculationResult reads a
 * JSON-serialized ControlElectronicsValidationResult. Text is produced only when that JSON marks
 * MaxCU3x0sAssignment as Error.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.PlugIn.Types.ControlElectronics;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup
{
    public class MaxCU3x0sAssignmentRule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlElectronicsGroupType.ControlElectronicsGroupTypeId };
        public override ExtensibleGroupType ExtGroupType => ControlElectronicsGroupType.GetInstance();

        /// <summary>
        /// A new Guid is parsed from this constant on every access; each sibling rule uses a
        /// different value.
        /// </summary>
        public override Guid RuleId => Guid.Parse("78F339E7-6159-499B-8328-AB01B9A5BB66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ControlElectronicsValidationState" };

        public MaxCU3x0sAssignmentRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Only the first name in RelevantStoragePropertyNames is used as the key. The stored
            // integer is cast to ValidationState, and a missing entry gives Undefined.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int value))
                return (ValidationState)value;

            return ValidationState.Undefined;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // nameof yields the plain type name, so renaming ControlElectronicsValidationResult
            // also changes the storage key read here.
            if (storage.TryGetValue(businessObjectId, nameof(ControlElectronicsValidationResult), out string controlElectronicsValidationResult))
            {
                var validationResult = JsonConvert.DeserializeObject<ControlElectronicsValidationResult>(controlElectronicsValidationResult);

                if (validationResult != null)
                {
                    // Any other outcome, a missing entry, or JSON that deserializes to null falls
                    // through to the empty result of type Unknown.
                    if (validationResult.MaxCU3x0sAssignment == ValidationResult.Error)
                    {
                        return GetTstCalculationResultForValidationResult(validationResult);
                    }
                }
            }
            return new TstCalculationResult(string.Empty, string.Empty, Cyravex.Plugin.CalculationResultType.Unknown);
        }

        private TstCalculationResult GetTstCalculationResultForValidationResult(ControlElectronicsValidationResult result)
        {
            var validationResult = GetTstCalculationResultTypeForValidationResult(result.MaxCU3x0sAssignment);

            // A limit of zero selects the not-supported text in place of the numeric message.
            if (result.MaxAssignableCU3x0s == 0)
            {
                return new TstCalculationResult(
                    "Sizer_ID_CE_ValidationMaxCU3x0sTitle",
                    _globalization.GetTranslatedText("Sizer_ID_CE_ValidationMaxCU3x0sMessage_NotSupported", _globalization.GetCurrentCulture(), true),
                    validationResult);
            }

            // string.Format puts the limit into the translated text's first placeholder, so a
            // limit of 4 shows as 4.
            var valString = string.Format(_globalization.GetTranslatedText("Sizer_ID_CE_ValidationMaxCU3x0sMessage", _globalization.GetCurrentCulture(), true), result.MaxAssignableCU3x0s);

            // The title is passed on as its resource key, while the message is already translated
            // into the current culture.
            return new TstCalculationResult(
                "Sizer_ID_CE_ValidationMaxCU3x0sTitle",
                valString,
                validationResult);
        }
    }
}
