/*
 * Auto rule that completes the racks of one device type: it assigns a rack type to racks lacking
 * one, creates slots for racks that have none, then replaces the device sub-graph in the global
 * graph. The device type comes from the constructor and is matched in When, which returns true
 * only if the base check passes and IterateDevices accepts a device of that type.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public abstract class SetRackInfoAutoRuleBase : BaseDeviceAutoRule
    {
        private readonly string _deviceTypeId;

        protected SetRackInfoAutoRuleBase(string deviceTypeId)
        {
            _deviceTypeId = deviceTypeId;
            RuleType = Rule.RuleTypes.Auto;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
            // With no unplugged racks nothing changes and the sub-graph is not replaced.
            if (racks.Count < 1)
            {
                return;
            }

            foreach (var rack in racks)
            {
                if (string.IsNullOrEmpty(rack.RackType))
                {
                    // The count sees types assigned earlier in this loop, so only the first
                    // untyped rack becomes Central when none is Central yet. Example: three
                    // untyped racks get Central, Extension, Extension.
                    rack.RackType = racks.Count(ra => ra.RackType == "Central") < 1 ? "Central" : "Extension";
                }

                if (rack.GetSlots(deviceGraph).Any())
                {
                    continue;
                }

                // The existing-slot check above reads the device graph, but new slots are added in
                // the global graph.
                SetSlots(globalGraph, device, rack);
            }

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalGraph, FactLocator);
        }

        private void SetSlots(ISolutionGraph deviceGraph, Device device, Rack rack)
        {
            // Slot types depend on rack Mlfb, device type and the rack type set above, so typing
            // must come first; a null or empty result leaves the rack without slots.
            var slotTypes = ProductService
                .GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType)
                ?.ToList();
            if (null == slotTypes || !slotTypes.Any())
            {
                return;
            }

            // Slots are created in ascending SlotPositionInRack order.
            foreach (var slot in slotTypes.OrderBy(item => item.SlotPositionInRack).Select(SolutionFactory.CreateSlot))
            {
                rack.Add(slot, deviceGraph);
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => _deviceTypeId == d.DeviceTypeId);
        }
    }
}
