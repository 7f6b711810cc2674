using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// Combi rule to check whether DC-link current for expansion axes is high enough
    /// </summary>
    public class DcLinkCurrentForExpansionAxesRule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        // Name of the rule
        public override string Name => GetType().Name;

        // Id of the rule.
        public override Guid RuleId => Guid.Parse("4816327A-A32C-4035-B88D-79C0747B4DA9");

        // Supported device/group to which the rule supports.
        public override Guid[] DeviceorGroupTypeGuid => new[] { LineModuleDeviceType.SizerDeviceTypeId };

        // list of Extensible groups supported by the rule.
        public override ExtensibleGroupType ExtGroupType => null;

        // List of persistent storage keys, against which validation state of the device will be validated.
        [ExcludeFromCodeCoverage]
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string> { LineModuleValidationKey.ValidationStateLineModuleKey };

        /// <summary>
        /// CTOR, for mocking
        /// </summary>
        /// <param name="globalization"></param>
        [ExcludeFromCodeCoverage]
        public DcLinkCurrentForExpansionAxesRule(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        /// <summary>
        /// Get the validation state of the Linemodule
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="businessObjectId"></param>
        /// <returns></returns>
        [ExcludeFromCodeCoverage]// not tested since only called by framework
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // A missing validation-state entry is read as Invalid, so a line module that was never
            // validated reports the validation error rather than Success.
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
        /// Create result for Reslt Manager
        /// </summary>
        /// <param name="storage"></param>
        /// <param name="businessObjectId"></param>
        /// <param name="validationState"></param>
        /// <returns></returns>
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        // This method is called by Result Manager to show in the result table.
        {

            string calResultDetails = string.Empty;
            const string _calResultTitle = "Sizer_Id_Combi_DcLinkCurrentForExpansionAxesRule_Title";
            CalculationResultType resultType;
            // Any state other than Valid gives an Error with the raw message id as details, and
            // the DC-link check below is then skipped.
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
                    lineModuleStatus.DimensioningStatusMisc.DcLinkCurrentExpansionAxisStatus == ValidationResult.Error)
                {
                    // Only an Error in the dimensioning status raises this result, and it is
                    // reported as a Warning, not as an Error.
                    calResultDetails = _globalization.GetTranslatedText("Sizer_Id_Combi_DcLinkCurrentForExpansionAxesRule_Details");
                    resultType = CalculationResultType.Warning;
                }
                else
                {
                    // Success is used both when the dimensioning status is missing from storage
                    // and when the DC-link check did not fail.
                    resultType = CalculationResultType.Success; // just a default value
                }
            }

            // The title is passed as an untranslated id, while the details are translated only in
            // the warning branch.
            return new TstCalculationResult(_calResultTitle, calResultDetails, resultType);
        }
    }
}
