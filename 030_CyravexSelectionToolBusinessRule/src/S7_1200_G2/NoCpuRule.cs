/*
 * Applies the inherited BaseNoCpuRule check only to S7_1200_G2 devices, and only once the
 * all-auto-rules-completed fact has been inserted.
 */
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.S7_1200_G2.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    public class NoCpuRule : BaseNoCpuRule
    {
        public override bool When()
        {
            return base.When() && FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()
                               && IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
        }
    }
}
