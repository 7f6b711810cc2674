/*
 * Supplies slot 1 as the only allowed slot and Cpu as the article group, as the overrides of
 * BaseModuleInWrongSlotRule, for S7_1200_G2 devices.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class CpuInWrongSlotRule : BaseModuleInWrongSlotRule

    {
        private const int CpuSlot = 1;

        protected override IEnumerable<int> AllowedSlots()
        {
            yield return CpuSlot;
        }

        protected override string ArticleGroupOfModule()
        {
            return "Cpu";
        }

        public override bool When()
        {
            // The completed-auto-rules fact is checked here because this class does not inherit
            // BaseDeviceRuleS71200G2.
            return base.When() && FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()
                               && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
        }
    }
}
