/*
 * Runs the shared no-CPU check of BaseNoCpuRule on S7_1200 devices. It waits until
 * AllAutoRulesCompletedRule has inserted its passed fact.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_1200.Auto;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200
{
    public class NoCpuRule : BaseNoCpuRule
    {
        public override bool When()
        {
            if (!base.When()) return false;
            
            if (!FactLocator.Resolve<IRulePassedFact<AllAutoRulesCompletedRule>>(this).Any()) return false;

            // The filter passed to IterateDevices keeps only devices whose DeviceTypeId equals
            // "S7_1200".
            return IterateDevices(d => "S7_1200" == d.DeviceTypeId);
        }
    }
}
