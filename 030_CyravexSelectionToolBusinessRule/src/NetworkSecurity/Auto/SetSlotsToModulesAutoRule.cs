/*
 * Adds slots to each ordered module of a selected network security device that has no outgoing
 * slots, taking slot types from product data for the module's order number under the ScalanceXR300
 * type id, in rack position order. The device subgraph is replaced only when at least one slot was
 * added, and Then records a passed fact.
 */
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.NetworkSecurity.Auto;

public class SetSlotsToModulesAutoRule : BaseDeviceAutoRule
{
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "NetworkSecurity" == d.DeviceTypeId);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        ISolutionGraph solution = FactLocator.ResolveGlobal<ISolutionGraph>();
        Device device = GetDevice(deviceGraph);
        IEnumerable<Module> modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);

        bool changed = false;
        foreach (Module module in modules)
        {
            if (module.GetSlotsOutgoing(deviceGraph).Any())
            {
                continue;
            }

            // A module with no slot types in product data yields an empty list and leaves changed
            // false.
            List<Slot> slots =
                ProductService.GetSlotTypes(module.Mlfb, "ScalanceXR300")
                    .OrderBy(st => st.SlotPositionInRack)
                    .Select(SolutionFactory.CreateSlot).ToList();

            foreach (Slot slot in slots)
            {
                module.AddSlots(solution, slot);
                changed = true;
            }
        }

        if (changed)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solution, FactLocator);
        }
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<SetSlotsToModulesAutoRule>(), this);
    }
}
