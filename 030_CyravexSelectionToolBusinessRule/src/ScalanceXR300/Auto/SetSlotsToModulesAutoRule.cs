/*
 * Gives slots to ScalanceXR300 modules that have none. For each selected XR300 device, each module
 * returned by GetArticlesAllWithOrderOnly that has no outgoing slots gets one slot per slot type
 * the product service lists for its Mlfb and device type, in SlotPositionInRack order. The device
 * sub-graph is replaced only if at least one slot was added. Then records this rule's passed fact.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto
{
    public class SetSlotsToModulesAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXR300" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var project = FactLocator.ResolveGlobal<ISolutionGraph>();

            var device = GetDevice(deviceGraph);
            var unpluggedModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
            bool anySlotTypeAdded = false;

            foreach (var module in unpluggedModules)
            {
                if (!module.GetSlotsOutgoing(deviceGraph).Any())
                {
                    // Ordering by SlotPositionInRack adds the slots in rack position order; for
                    // example, slot types at positions 2 and 1 are added as 1, then 2.
                    foreach (var slot in
                        ProductService.GetSlotTypes(module.Mlfb, device.DeviceTypeId, null)
                            .OrderBy(st => st.SlotPositionInRack)
                            .Select(SolutionFactory.CreateSlot))
                    {
                        module.AddSlots(project, slot);
                        anySlotTypeAdded = true;
                    }
                }
            }

            // The replace is skipped when nothing was added.
            if (anySlotTypeAdded)
            {
                RuleHelper.ReplaceDeviceSubGraph(
                    deviceGraph, device, this, project, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new Rule.Fact.RulePassedFact<SetSlotsToModulesAutoRule>(), this);
        }
    }
}
