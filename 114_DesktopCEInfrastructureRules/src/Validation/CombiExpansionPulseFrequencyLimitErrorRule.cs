using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    /// <summary>
    /// Rule to determine if the assigned Expansion modules (Dqhub) exceed the pulse frequency limit of the assigned 828D Combi Control Units
    /// </summary>
    public class CombiExpansionPulseFrequencyLimitErrorRule : FlagTriggeredRuleBase
    {
        /// <summary>
        /// Name of the rule
        /// </summary>
        public override string Name => GetType().Name;
        /// <summary>
        /// List of Guids of device or group types that are considered relevant for this rule
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };
        /// <summary>
        /// Guid of the extensible group type for which the rule is applicable
        /// Null indicates that, rule is not bound to any group
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        /// <summary>
        /// List of storage property names the rule depends on
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "CombiExpansionPulseFrequencyLimitError" };
        /// <summary>
        /// RuleId for CombiExpansionPulseFrequencyLimitErrorRule
        /// </summary>
        public override Guid RuleId => Guid.Parse("0C6C5D12-9D9F-49BC-BB7B-C9E194A4C555");
        /// <summary>
        /// Type of warning if rule is triggered
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;
        /// <summary>
        /// Warning title
        /// </summary>
        protected override string Title => "Sizer_ID_CU_CombiExpansionPulseFrequencyLimitErrorRule_Title";
        /// <summary>
        /// Warning description
        /// </summary>
        protected override string Description => "Sizer_ID_CU_CombiExpansionPulseFrequencyLimitErrorRule_Details";
    }
}
