/*
 * Creates slots for modules of the selected device that have no outgoing slots yet. The slot types
 * come from the product service, looked up by the module's article number and the device type. The
 * device subgraph is replaced only when at least one slot was added.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseScalanceSetSlotsToModulesAutoRule : BaseDeviceAutoRule
{
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        var device = GetDevice(deviceGraph);
        var modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph, false);

        var graphChanged = false;
        foreach (var module in modules)
        {
            if (!module.GetSlotsOutgoing(deviceGraph).Any())
            {
                var slotTypes = ProductService.GetSlotTypes(module.Mlfb, device.DeviceTypeId);
                // Slots are created in rack position order: types at positions 3, 1 and 2 are
                // added as 1, 2, 3. An empty type list adds nothing and leaves graphChanged false.
                var slots = slotTypes.OrderBy(st => st.SlotPositionInRack).Select(SolutionFactory.CreateSlot);

                foreach (var slot in slots)
                {
                    module.AddSlots(solutionGraph, slot);
                    graphChanged = true;
                }
            }
        }

        if (graphChanged) RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
    }
}
