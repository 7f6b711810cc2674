/*
 * Finds the first extension-rack slot, in position order, that holds an IntelligentLinkModule. It
 * yields an incompatible-cable result unless that slot's first module carries a CpuToIlmCable
 * accessory.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal class IncompatibleCableBetweenCpuAndIlmRule: IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        var firstSlots = device
            .Racks.Where(rack => rack.RackType == "Extension")
            .SelectMany(rack => rack.Slots)
            .OrderBy(s => s.SlotPositionInRack);

        foreach (var slot in firstSlots)
        {
            // Both branches leave the loop, so only this first matching slot is judged and at most
            // one result is yielded.
            if (slot.Modules.Any(m => m.IsMemberOfArticleGroup("IntelligentLinkModule")))
            {
                if(slot.Modules.FirstOrDefault().Accessories().Any(a=>a.IsMemberOfArticleGroup("CpuToIlmCable")))
                    break;
                yield return new IncompatibleCableBetweenCpuAndIlmResult(device); 
                break;
            }
        }
        
    }
}
