/*
 * Creates slots for ScalanceXR300WG modules that have none yet. For each device graph, every
 * module returned by GetArticlesAllWithOrderOnly that has no outgoing slot gets one slot per slot
 * type the product service lists for its Mlfb and the device type. The device subgraph is replaced
 * only when at least one slot was added, and Then inserts the passed fact.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300WG.Auto
{
    public class SetSlotsToModulesAutoRule : BaseDeviceAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ScalanceXR300WG" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // The global graph is resolved once per device graph, and it is the graph that
            // receives the new slots.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

                var device = GetDevice(deviceGraph);
                var modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
                var hasChanged = false;

                foreach (var module in modules)
                {
                    // A module that already has any outgoing slot is left untouched, so running
                    // the rule again does not duplicate its slots.
                    if (!module.GetSlotsOutgoing(deviceGraph).Any())
                    {
                        // Slot types are sorted by SlotPositionInRack before slots are created.
                        // Types at positions 2, 1 and 3 are added in the order 1, 2, 3.
                        foreach (var slot in ProductService.GetSlotTypes(
                                     module.Mlfb, device.DeviceTypeId).OrderBy(
                                     st =>
                                         st.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
                        {
                            module.AddSlots(solutionGraph, slot);
                            hasChanged = true;
                        }
                    }
                }
                // When no module needed slots, the device subgraph is left as it was.
                if (hasChanged)
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetSlotsToModulesAutoRule>(), this);
        }
    }
}
