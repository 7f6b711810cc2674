/*
 * Yields an AutoCorrectedActiveBackplaneBusSlotsResult when the device's
 * "HasAutoCorrectedActiveBackplaneBusSlots" property is true; otherwise it yields nothing.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp.Rules;

internal class AutoCorrectedActiveBackplaneBusSlotsRule : IRule<IEt200MpDevice>
{
    public IEnumerable<IResult> Execute(IEt200MpDevice device)
    {
        if (device.IsPropertyTrue("HasAutoCorrectedActiveBackplaneBusSlots"))
        {
            yield return new AutoCorrectedActiveBackplaneBusSlotsResult(device);
        }
    }
}
