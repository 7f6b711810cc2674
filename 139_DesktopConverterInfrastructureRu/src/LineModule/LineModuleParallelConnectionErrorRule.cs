using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Converter.Infrastructure.Rules.LineModule
{
    /// <summary>
    /// Rule class to detect errors which happen when there are number of parallel connections greater than the maximum number of connections allowed for that linemodule.
    /// </summary>
    public class LineModuleParallelConnectionErrorRule : ValidationTriggeredRuleBase
    {
        // Name of the rule.
        public override string Name => GetType().Name;

        // Id of the rule.
        public override Guid RuleId => System.Guid.Parse("4E5F6A06-73DF-449A-9F5E-3A10C2DDC071");

        // List of device/group to which the rule supports.
        public override System.Guid[] DeviceorGroupTypeGuid => new[] { LineModuleDeviceType.SizerDeviceTypeId };

        // list of Extensible groups supported by the rule.
        public override ExtensibleGroupType ExtGroupType => null;

        // List of persistent storage keys, against which validation state of the device will be validated.
        [ExcludeFromCodeCoverage]
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { LineModuleValidationKey.ValidationStateLineModuleKey };

        // Method to Check the validation state of the linemodule device
        protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        {
            // If no validation state is stored, it is treated as Invalid, and the result is then
            // Success.
            return storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int state)
                ? (ValidationState) state
                : ValidationState.NotValid;
        }

        // Creates error result entry in Result Manager based on parallel connection error status.
        protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
        {
            const string calResultTitle = "Sizer_ID_ParallelConnections_Error_Title";
            const string calResultDetails = "Sizer_ID_ParallelConnections_Error_Message";

            // Any non-Valid state clears the entry with Success instead of reporting an error.
            if (validationState != ValidationState.Valid)
            {
                return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Success);
            }

            // A warning appears only when the flag is stored and is false; a missing flag counts
            // as supported.
            return storage.TryGetValue(businessObjectId, "IsNumberOfParallelConnectionSupported", out bool status) && !status
                ? new TstCalculationResult(calResultTitle, calResultDetails, CalculationResultType.Warning)
                : new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Success);
        }
    }
}
