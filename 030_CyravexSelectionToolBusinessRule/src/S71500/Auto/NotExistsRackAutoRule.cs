/*
 * Gives each S7_1500 device without a rack a central rack filled with slots. OnDeviceSelected
 * handles one device graph: it adds slots to any rack that has none, and it records a when-result
 * only when the graph has no rack at all. Then goes through those recorded graphs and creates a
 * rack for each. It adds the slots and replaces the device subgraph, and finally inserts
 * RackExistsFact and a passed fact for this rule.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }
        
        public override bool When()
        {
            if (!base.When()) return false;

            // The device type id must match S7_1500 exactly; the comparison is ordinal and
            // case-sensitive.
            return IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                
                // Each new rack gets quantity 1, RackLength set to Auto and RackType Central. The
                // rack type matters because CreateSlots looks up slot types by Mlfb, device type
                // and rack type.
                var rack = SolutionGraph.CreateRack(device, "6ES7590-1AB60-0AA0");
                rack.ProposedOrderQuantity = 1;
                rack.AddProperty("RackLength", "Auto");
                rack.RackType = "Central";
                
                // If the product service knows no slot types for this rack, the device subgraph is
                // not replaced for this device.
                if (!CreateSlots(SolutionGraph, "S7_1500", rack)) continue;
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            }

            // Both facts are inserted once per Then call, even if no graph was processed.
            FactLocator.Insert(new RackExistsFact(), this);
            
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Racks are collected before slots are added. The rack-less check further down
            // therefore sees the graph as it was passed in.
            var racks = deviceGraph.GetRacks(device).ToList();
            var replace = false;
            
            // If no slots were created for this rack create all existing slots.
            foreach (var rack in racks)
            {
                // A rack that already has at least one slot is skipped, so running this again does
                // not add duplicate slots.
                if (rack.GetSlots(deviceGraph).Any()) continue;
                if (!CreateSlots(SolutionGraph, "S7_1500", rack)) continue;
                replace = true;
            }
            
            // Replace rack if they have changed.
            if(replace)RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
            
            // Add result proposal if no rack exists.
            if (!racks.Any())
            {
                // Only devices without any rack are queued for Then. Existing racks are kept and
                // at most get their missing slots.
                WhenResults.Add(new RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                });
            }
        }

        /// <summary>
        /// Adds one slot per slot type from the product service, in ascending SlotPositionInRack
        /// order. It returns true if any slot was added and false when no slot types are found.
        /// </summary>
        private bool CreateSlots(ISolutionGraph solutionGraph, string deviceTypeId, Rack rack)
        {
            var slotTypes = ProductService.GetSlotTypes(rack.Mlfb, deviceTypeId, rack.RackType).OrderBy(item => item.SlotPositionInRack);
            // create a module for all slot types
            var hasCreatedSlot = false;
            foreach (var slotType in slotTypes)
            {
                var slot = SolutionFactory.CreateSlot(slotType);
                rack.Add(slot, solutionGraph);
                hasCreatedSlot = true;
            }
            return hasCreatedSlot;
        }
    }
}
