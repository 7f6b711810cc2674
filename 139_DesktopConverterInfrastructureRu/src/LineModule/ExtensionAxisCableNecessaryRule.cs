using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// Rule to display warning in the results manager if an expansion axis cable is necessary
    /// </summary>
    public class ExtensionAxisCableNecessaryRule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        // Name of the rule
        public override string Name => GetType().Name;

        // Supported device/group to which the rule supports.
        public override Guid[] DeviceorGroupTypeGuid => new[] { LineModuleDeviceType.SizerDeviceTypeId };

        // list of Extensible groups supported by the rule.
        public override ExtensibleGroupType ExtGroupType => null;

        // List of persistent storage keys, against which validation state of the device will be validated.
        [ExcludeFromCodeCoverage]
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { LineModuleValidationKey.ValidationStateLineModuleKey };

        // Id of the rule.
        public override Guid RuleId => Guid.Parse("6F1B1630-BA92-4EEB-B94F-7C4069D32009");

        /// <summary>
        /// CTOR, for mocking
        /// </summary>
        /// <param name="globalization"></param>
        [ExcludeFromCodeCoverage]
        public ExtensionAxisCableNecessaryRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// Get validation state of Line module.
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="businessObjectId"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]// not tested since only called by framework
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // A missing validation-state entry is read as Invalid, so the Error result is shown
            // until validation has stored a state.
            if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int st))
            {
                return (ValidationState)st;
            }
            else
            {
                return ValidationState.NotValid; // default
            }
        }

        /// <summary>
        /// Creates resultManager result out of Validation status status.
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="businessObjectId"></param>
        /// <param name="validationState"></param>
        /// <returns></returns>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            string calResultDetails = string.Empty;
            const string calResultTitle = "Sizer_ID_Combi_ExtensionCableNecessary";

            CalculationResultType resultType;

            // When the state is not Valid, the cable check is not evaluated and an Error is
            // reported instead.
            if (ValidationState.Valid != validationState)
            {
                calResultDetails = "ID_MsgErrorValidationLineModule";
                resultType = CalculationResultType.Error;
            }
            else
            {
                // validation state is valid, get dimensioningValidationstate
                if (storage.TryGetValue(businessObjectId,
                    LineModuleValidationKey.DimensionValidationLineModuleKey,
                    out LineModuleDimensioningStatus lineModuleStatus) &&
                    lineModuleStatus.DimensioningStatusMisc.ExtensionCableStatus == ValidationResult.Error)
                {
                    // This branch is reached only when the dimensioning status can be read and its
                    // extension cable status is Error; the result is downgraded to a Warning.
                    calResultDetails = _globalization.GetTranslatedText("Sizer_ID_MsgErrorValidationExtensionAxisCableNecessaryRule");
                    resultType = CalculationResultType.Warning;
                }
                else
                {
                    // Success is also the result when the dimensioning status is absent, so no
                    // cable warning is shown in that case.
                    resultType = CalculationResultType.Success; // just a default value
                }
            }

            return new TstCalculationResult(calResultTitle, calResultDetails, resultType);
        }
    }
}
