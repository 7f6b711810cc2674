/*
 * Supplies slots 2, 3 and 4 and the CommunicationModule article group as the overrides of
 * BaseModuleInWrongSlotRule, for S7_1200_G2 devices.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class CmInWrongSlotRule : BaseModuleInWrongSlotRule

    {
        private readonly IEnumerable<int> _communicationSlots = new[] { 2, 3, 4 };

        protected override IEnumerable<int> AllowedSlots()
        {
            return _communicationSlots;
        }

        protected override string ArticleGroupOfModule()
        {
            return "CommunicationModule";
        }

        /// <summary>
        /// This class derives from BaseModuleInWrongSlotRule rather than BaseDeviceRuleS71200G2, so
        /// it repeats the all-auto-rules-completed fact check here and adds the S7_1200_G2 type
        /// filter.
        /// </summary>
        public override bool When()
        {
            return base.When() && FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()
                               && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
        }
    }
}
