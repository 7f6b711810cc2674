using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    /// <summary>
    /// Error raised through the flag "CombiSeparatedError" on a control unit, reported under the
    /// shared combi validation title.
    /// </summary>
    public sealed class CombiSeparatedErrorRule : FlagTriggeredRuleBase
    {
        /// <summary>
        /// Name of the rule
        /// </summary>
        public override string Name => "CombiSeparatedErrorRule";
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
        /// RuleId for CombiSeparatedErrorRule
        /// </summary>
        public override Guid RuleId => Guid.Parse("91CB743C-477B-4C2B-8617-0114BEB35297");

        /// <summary>
        /// List of storage property names the rule depends on
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "CombiSeparatedError" };

        /// <summary>
        /// ResultState
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;
        /// <summary>
        /// Title
        /// </summary>
        protected override string Title => "Sizer_ID_CombiValidation_Rule_Title";
        /// <summary>
        /// Description
        /// </summary>
        protected override string Description => "Sizer_ID_Validation_CombiAxesAreDistributedErrorMessage";
    }
}
