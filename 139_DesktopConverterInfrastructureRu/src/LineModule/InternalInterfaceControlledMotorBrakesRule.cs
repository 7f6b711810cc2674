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
    /// Rule to display warning if internal interface controlled motor brakes are used in the results manager.
    /// </summary>
    public class InternalInterfaceControlledMotorBrakesRule : ValidationTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        // Name of the rule
        public override string Name => GetType().Name;

        // Id of the rule.
        public override Guid RuleId => Guid.Parse("C0759BF0-9E52-4689-B72A-3C4F4EA5C605");

        // List of device/group to which the rule supports.
        public override Guid[] DeviceorGroupTypeGuid => new[] { LineModuleDeviceType.SizerDeviceTypeId };

        // list of Extensible groups supported by the rule.
        public override ExtensibleGroupType ExtGroupType => null;

        // List of persistent storage keys, against which validation state of the device will be validated.
        [ExcludeFromCodeCoverage]
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { LineModuleValidationKey.ValidationStateLineModuleKey };

        //CTOR, for mocking purpose.
        [ExcludeFromCodeCoverage]
        public InternalInterfaceControlledMotorBrakesRule(ISizerGlobalization globalization)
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
            // If no validation state is stored, the result is Invalid, and the Error result below
            // is produced.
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
            const string calResultTitle = "Sizer_ID_Combi_Title_InternalInterfaceControllerMotorBrakes"; // Title of the rule result window

            CalculationResultType resultType;

            // Invalid validation takes precedence, so the brake check runs only for a validated
            // line module.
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
                    lineModuleStatus.DimensioningStatusMisc.InternalInterfaceControlledMotorBrakesStatus == ValidationResult.Warning)
                {
                    calResultDetails = _globalization.GetTranslatedText("Sizer_ID_Combi_Description_InternalInterfaceControllerMotorBrakes");
                    // A Warning status from the dimensioning check is deliberately reported as
                    // Info.
                    resultType = CalculationResultType.Info; // as per RDO it is Info, RDO is updated
                }
                else
                {
                    // Success is the result when the status is missing from storage or is anything
                    // other than Warning.
                    resultType = CalculationResultType.Success; // just a default value
                }
            }

            return new TstCalculationResult(calResultTitle, calResultDetails, resultType);
        }
    }
}
