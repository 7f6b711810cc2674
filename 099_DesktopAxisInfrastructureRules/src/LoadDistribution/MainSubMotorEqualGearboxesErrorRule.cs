/*
 * Configures FlagTriggeredRuleBase for axis groups. The rule is tied to the GearboxIsDifferent
 * storage property and reports with Error status, using the main/sub motor-gearbox title and
 * message ids.
 */
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Desktop.Axis.Infrastructure.Rules.LoadDistribution
{
    /// <summary>
    /// Makes the debugger show the rule by its Name.
    /// </summary>
    [DebuggerDisplay("{Name}")]
    public class MainSubMotorEqualGearboxesErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => nameof(MainSubMotorEqualGearboxesErrorRule);
        public override Guid[] DeviceorGroupTypeGuid => [Desktop.Axis.PlugIn.Types.AxisGroup.AxisGroupType.AxisGroupTypeId];
        public override ExtensibleGroupType ExtGroupType => Desktop.Axis.PlugIn.Types.AxisGroup.AxisGroupType.GetInstance();
        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["GearboxIsDifferent"];
        public override Guid RuleId => Guid.Parse("BF277644-1C02-4ECD-826A-FCFEB0028B7A");
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_MainSub_MotorGearboxError_Title";
        protected override string Description => "Sizer_ID_MainSub_MotorGearboxError_Message";
    }
}
