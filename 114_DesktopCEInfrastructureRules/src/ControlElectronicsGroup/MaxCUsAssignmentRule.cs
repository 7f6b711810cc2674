/*
 * Turns stored control-electronics validation data into a message about the maximum number of
 * control units. State comes from an integer stored for the business object. A JSON-serialized
 * ControlElectronicsValidationResult stored under its type name supplies the details. Only an
 * Error in its MaxCUsAssignment entry yields text; every other case returns an empty result of
 * type Unknown.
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
    public class MaxCUsAssignmentRule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        public override string Name => GetType().Name;
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlElectronicsGroupType.ControlElectronicsGroupTypeId };
        public override ExtensibleGroupType ExtGroupType => ControlElectronicsGroupType.GetInstance();

        /// <summary>
        /// Parsed from the constant on each read; it differs from the ids of the other
        /// control-electronics rules.
        /// </summary>
        public override Guid RuleId => Guid.Parse("E8A64598-8EE2-4BB6-9968-C09B68B5DC03");

        public MaxCUsAssignmentRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }
        /// <summary>
        /// Gets all relevant storage property names for this rule.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ControlElectronicsValidationState" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // Looks up the integer under the first relevant property name and casts it to
            // ValidationState. Undefined is returned when nothing is stored for this object.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int value))
                return (ValidationState)value;

            return ValidationState.Undefined;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // The storage key is the literal result type name, which nameof produces.
            if (storage.TryGetValue(businessObjectId, nameof(ControlElectronicsValidationResult), out string controlElectronicsValidationResult))
            {
                var validationResult = JsonConvert.DeserializeObject<ControlElectronicsValidationResult>(controlElectronicsValidationResult);

                if (validationResult != null)
                {
                    // Error is the only outcome that builds a message; a Warning or any other
                    // value still ends in the Unknown result below.
                    if (validationResult.MaxCUsAssignment == ValidationResult.Error)
                    {
                        return GetTstCalculationResultForValidationResult(validationResult);
                    }
                }
            }
            return new TstCalculationResult(string.Empty, string.Empty, Cyravex.Plugin.CalculationResultType.Unknown);
        }

        private TstCalculationResult GetTstCalculationResultForValidationResult(ControlElectronicsValidationResult result)
        {
            // The result type comes from the same MaxCUsAssignment value that passed the Error
            // check, converted by the base class helper.
            var validationResult = GetTstCalculationResultTypeForValidationResult(result.MaxCUsAssignment);

            // Zero assignable control units switches to the not-supported wording and skips the
            // formatted count.
            if (result.MaxAssignableCUs == 0)
            {
                return new TstCalculationResult(
                    "ID_CE_ValidationMaxControlUnitsTitle",
                    _globalization.GetTranslatedText("ID_CE_ValidationMaxControlUnitsMessage_NotSupported", _globalization.GetCurrentCulture(), true),
                    validationResult);
            }

            // With MaxAssignableCUs = 2, the translated template receives 2 at its first format
            // placeholder.
            var valString = string.Format(_globalization.GetTranslatedText("ID_CE_ValidationMaxControlUnitsMessage", _globalization.GetCurrentCulture(), true), result.MaxAssignableCUs);

            // The title stays an untranslated resource key.
            return new TstCalculationResult(
                "ID_CE_ValidationMaxControlUnitsTitle",
                valString,
                validationResult);
        }
    }

}
