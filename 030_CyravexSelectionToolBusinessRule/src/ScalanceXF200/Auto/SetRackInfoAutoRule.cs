/*
 * Completes the unplugged racks of "ScalanceXF200" devices. Each rack gets a rack type when it has
 * none and, if it has no slots, slots from the product service ordered by position. The rule runs
 * only after NotExistsRackAutoRule has inserted its passed fact, and the changed device is written
 * back through ReplaceDeviceSubGraph. Then inserts this rule's passed fact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXF200.Auto
{
    public class SetRackInfoAutoRule : BaseDeviceAutoRule
    {
        public SetRackInfoAutoRule()
        {
            RuleType = "Auto";
        }

        /// <summary>
        /// Example: two unplugged racks with empty RackType. The first gets "Central" because none
        /// in the list is Central yet; the second sees the first, now Central, in the same list and
        /// gets "Extension".
        /// </summary>
        private static string GetRackType(IEnumerable<Rack> racks)
        {
            return racks.Any(ra => ra.RackType == "Central")
                           ? "Extension"
                           : "Central";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);

            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // Devices without unplugged racks return before ReplaceDeviceSubGraph, leaving the
            // global graph untouched.
            if (unpluggedRacks.Count < 1)
            {
                return;
            }

            foreach (var rack in unpluggedRacks)
            {
                // Racks keep a type they already have; only a null or empty RackType is filled in.
                if(String.IsNullOrEmpty(rack.RackType))
                {
                    rack.RackType = GetRackType(unpluggedRacks);
                }

                var slots = rack.GetSlots(deviceGraph);

                if (!slots.Any())
                {
                    // Slots are added through the global graph resolved above.
                    SetSlots(globalGraph, device, rack);
                }
            }
            
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalGraph, FactLocator);
        }

        private void SetSlots(ISolutionGraph deviceGraph, Device device, Rack rack)
        {
            // The rack type set earlier is part of this query, which is why it is assigned first.
            // Example: slot types at positions 2, 0 and 1 are created and added in the order 0, 1,
            // 2.
            var slotTypes = ProductService
                .GetSlotTypes(rack.Mlfb,
                              device.DeviceTypeId,
                              rack.RackType)
                .OrderBy(item => item.SlotPositionInRack)
                .Select(SolutionFactory.CreateSlot);

            foreach (var slot in slotTypes)
            {
                rack.Add(slot,deviceGraph);
            }
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(),this);
        }

        public override bool When()
        {
            if(!base.When())
                return false;
            
            // Waits for the passed fact that NotExistsRackAutoRule inserts, so racks created by
            // that rule exist before types and slots are assigned.
            if(!(FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).Any()))
                return false;

            return IterateDevices(d => "ScalanceXF200" == d.DeviceTypeId);
        }
    }
}
