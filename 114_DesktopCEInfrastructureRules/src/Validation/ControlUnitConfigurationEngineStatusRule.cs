/*
 * Turns the configuration engine's stored status for a control unit into a validation result.
 * GetValidationState casts the integer under ControlUnitValidationState and defaults to Valid when
 * the key is absent. CreateTstCalculationResult reads engine data only once that state is Done. It
 * maps the stored ResultState through CommonFunctionsForConfigurationEngine and takes the message
 * text from ConfigurationEngineStatusMessage. Any other state yields an Ok result with empty
 * details, and the title is always empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;
using ValidationState = Shared.Common.Infrastructure.Commons.ValidationState;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class ControlUnitConfigurationEngineStatusRule : ValidationTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid RuleId => Guid.Parse("2604EA3F-B637-4F0C-9F3D-292D861F9FFD");

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new List<string>(1) { "ControlUnitValidationState" };

        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            if (storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
            {
                // The integer is cast without checking that it names a defined ValidationState
                // member.
                return (ValidationState)validationState;
            }

            return ValidationState.Valid;
        }

        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            // The default is Ok, not Info as in the sibling rules, so every state other than Done
            // produces an Ok result.
            var calcResultType = CalculationResultType.Ok;
            var calcResultDetails = string.Empty;

            if (validationState == ValidationState.Done)
            {
                var keyExists = storage.TryGetValue<ResultState>(businessObjectId, "ConfigurationEngineStatus", out var configurationEngineStatus);
                // A missing status key gives Info instead of a mapped severity.
                calcResultType = keyExists ? CommonFunctionsForConfigurationEngine.MapConfigurationResultState2CalculationResultType(configurationEngineStatus) : CalculationResultType.Info;
                // The return value is ignored, and the out argument always overwrites the empty
                // string set above. When the key is missing, details hold whatever TryGetValue
                // assigns on failure.
                storage.TryGetValue<String>(businessObjectId, "ConfigurationEngineStatusMessage", out calcResultDetails);
            }

            return new TstCalculationResult(string.Empty, calcResultDetails, calcResultType);
        }
    }
}
