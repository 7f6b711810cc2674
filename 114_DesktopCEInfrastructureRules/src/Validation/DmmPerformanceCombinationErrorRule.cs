using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    /// <inheritdoc />
    public class DmmPerformanceCombinationErrorRule : FlagTriggeredRuleBase
    {
        /// <inheritdoc />
        public override string Name => nameof(DmmPerformanceCombinationErrorRule);
        /// <inheritdoc />
        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };
        /// <inheritdoc />
        public override ExtensibleGroupType ExtGroupType => null;
        /// <inheritdoc />
        public override Guid RuleId => Guid.Parse("45D2B0C6-3DA1-4768-91AD-E07380211ACB");
        /// <inheritdoc />
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "DmmPerformanceCombinationError" };
        /// <inheritdoc />
        protected override CalculationResultType Status => CalculationResultType.Error;
        /// <inheritdoc />
        protected override string Title => "ID_DimensioningCriteria";
        /// <inheritdoc />
        protected override string Description => "ID_CU_Dmm_PerformanceError";
    }
}
