/*
 * Yields an ActiveBackplaneResult holding the device's active backplane bus slot count, but only
 * when the "ActiveBackplaneBus" property is true; otherwise it yields nothing.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Rules;

internal class ActiveBackplaneRule : IRule<IEt200MpDevice>
{
    public IEnumerable<IResult> Execute(IEt200MpDevice device)
    {
        if (device.IsPropertyTrue("ActiveBackplaneBus"))
        {
            yield return new ActiveBackplaneResult(device, device.DeviceProperties.GetActiveBackplaneBusSlots());
        }
    }
}
