/*
 * Runs the shared no-CPU check for S7_400 devices, but only once FactLocator resolves at least one
 * IRulePassedFact for AllAutoRulesCompletedRule after the base condition holds.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.Device;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_400.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

public class NoCpuRule : BaseNoCpuRule
{
    public override bool When()
    {
        return base.When()
               && FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()
               && IterateDevices(d => d.DeviceTypeId == "S7_400");
    }
}
