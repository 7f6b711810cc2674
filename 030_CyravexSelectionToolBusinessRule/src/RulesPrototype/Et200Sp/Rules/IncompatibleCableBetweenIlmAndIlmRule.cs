/*
 * Walks each extension rack's IntelligentLinkModule slots in position order and compares each slot
 * with the previous one in the same rack. It yields one result at the first pair where the current
 * slot carries a cable in both the IlmToIlmCable and DirectStarterOnlyCable groups while the
 * previous slot holds a ReverseStarter. A current slot carrying a CpuToIlmCable also yields the
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules;

internal class IncompatibleCableBetweenIlmAndIlmRule: IRule<IEt200SpDevice>
{
    public IEnumerable<IResult> Execute(IEt200SpDevice device)
    {
        var firstSlots = device
            .Racks.Where(r=>r.RackType == "Extension");
        
        foreach (var first in firstSlots)
        {
            // Reset for each rack, so the first ILM slot of a rack is never judged and pairs never
            // span two racks.
            ISlot? old = null;
            foreach (var slot in first.Slots.OrderBy(s => s.SlotPositionInRack).Where(s=> s.Modules.Any(m => m.IsMemberOfArticleGroup("IntelligentLinkModule"))))
            {
                var accessories = slot.Modules.First().Accessories().ToList();
                var incompatible = accessories.Any(a=> a.IsMemberOfArticleGroup("IlmToIlmCable") && a.IsMemberOfArticleGroup("DirectStarterOnlyCable"));
                
                var correctCPU = accessories.Any(a => a.IsMemberOfArticleGroup("CpuToIlmCable"));
                
                if (old != null)
                {
                    if ((incompatible &&
                         old.Modules.Any(m => m.IsMemberOfArticleGroup("ReverseStarter"))) || correctCPU)
                    {
                        yield return new IncompatibleCableBetweenIlmAndIlmResult(device);
                        // Ends the whole scan, so a device gets at most one result.
                        yield break;
                    }
                }

                old = slot;
            }
        }
    }
}
