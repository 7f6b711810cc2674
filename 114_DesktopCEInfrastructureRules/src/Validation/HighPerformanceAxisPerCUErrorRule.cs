using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.CE.DomainModel.Validation;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    /// <summary>
    /// Error on control units and frequency converters when too many high-performance axes are
    /// assigned; the message includes the limit when one is stored.
    /// </summary>
    public sealed class HighPerformanceAxisPerCUErrorRule : FlagTriggeredRuleBase
    {
        private readonly ISizerGlobalization _globalization;

        public HighPerformanceAxisPerCUErrorRule(ISizerGlobalization sizerGlobalization)
        {
            _globalization = sizerGlobalization;
        }

        /// <summary>
        /// Name of the rule
        /// </summary>
        public override string Name => nameof(HighPerformanceAxisPerCUErrorRule);

        /// <summary>
        /// RuleId for HighPerformanceAxisPerCUErrorRule
        /// </summary>
        public override Guid RuleId => Guid.Parse("E77037C1-38B2-412C-B23A-C601A378A2CE");

        /// <summary>
        /// List of Guids of device or group types that are considered relevant for this rule
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[]
        {
            ControlUnitDeviceType.SizerDeviceTypeId,
            Guids4Plugin.FrequencyConverterDeviceTypeId
        };

        /// <summary>
        /// Guid of the extensible group type for which the rule is applicable
        /// Null indicates that, rule is not bound to any group
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// List of storage property names the rule depends on
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "MaxHighPerformanceAxisPerCUExceededError" };

        /// <summary>
        /// ResultState
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;
        /// <summary>
        /// Title
        /// </summary>
        protected override string Title => "Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Title";
        /// <summary>
        /// Description
        /// </summary>
        protected override string Description => "Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Details";

        /// <summary>
        /// Description
        /// </summary>
        protected override string GetDescription(IPersistentStorage storage, string relevantBusinessObjectId)
        {
            // The values are stored as a JSON string and deserialized on every description
            // request.
            var keyAvailable = storage.TryGetValue<string>(relevantBusinessObjectId,
                "AssignmentValidationValues", out var assignmentValidationValues);

            if (keyAvailable)
            {
                var vals = JsonConvert.DeserializeObject<AssignmentValidationValues>(assignmentValidationValues);
                // A null deserialization result leaves the limit null, which fails the check below
                // and falls back to the plain text.
                var hpAxisLimit = vals?.HighPerformanceAxisLimitPerCu;

                // Only a positive limit is shown; a limit of 0 or null gives the plain
                // description, while a limit of 4 is formatted into the translated "WithNumber"
                // text.
                if (hpAxisLimit > 0)
                {
                    return string.Format(_globalization.GetTranslatedText("Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Details_WithNumber",
                        _globalization.GetCurrentCulture(), true), hpAxisLimit);
                }
            }
            return Description;
        }
    }
}
