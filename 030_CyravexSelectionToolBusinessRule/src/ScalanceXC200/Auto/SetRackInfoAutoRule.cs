/*
 * Auto rule that completes the unplugged racks of ScalanceXC200 devices once NotExistsRackAutoRule
 * has published its passed fact. For each selected device, it gives a RackType to racks that lack
 * one. For racks without slots, it creates slots from the product service's slot types. It then
 * replaces the device subgraph, and Then inserts this rule's own passed fact.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto
{
    public class SetRackInfoAutoRule : BaseDeviceAutoRule
    {
        public SetRackInfoAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);
            // If the device has no unplugged racks, there is no change and no subgraph
            // replacement.
            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            if (unpluggedRacks.Count < 1)
                return;

            foreach (var rack in unpluggedRacks)
            {
                if (string.IsNullOrEmpty(rack.RackType))
                {
                    // The count is taken again for each rack, so types assigned earlier in the
                    // loop are included. Example: two untyped racks and no Central rack give
                    // Central to the first and Extension to the second.
                    rack.RackType = unpluggedRacks.Count(ra => ra.RackType == "Central") < 1 ? "Central" : "Extension";
                }

                if (!rack.GetSlots(deviceGraph).Any())
                {
                    // The global solution graph is passed in here, so the new slots are added
                    // through it rather than through the device graph.
                    SetSlots(solutionGraph, device, rack);
                }
            }

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        /// <summary>
        /// Slot types are looked up by rack article, device type and rack type, so RackType must
        /// already be set. An empty lookup adds nothing.
        /// </summary>
        private void SetSlots(ISolutionGraph deviceGraph, Device device, Rack rack)
        {
            var slotTypes = ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType)
                .ToList();

            if (!slotTypes.Any())
                return;

            // Slots are created and added in ascending SlotPositionInRack order.
            foreach (var slot in slotTypes.OrderBy(item => item.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
                rack.Add(slot, deviceGraph);
        }
        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When()) return false;

            var passedFact = FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this);

            if (passedFact.Any())
                return IterateDevices(d => "ScalanceXC200" == d.DeviceTypeId);

            return false;
        }
    }
}
