/*
 * Makes sure every ET200 PRO device has a rack with slots. OnDeviceSelected stores each device
 * graph. Then creates a rack with 18 named slots for a device that has none, or adds slots to
 * existing racks that have none. In either case it replaces the device's subgraph through
 * RuleHelper. It finishes by inserting a RackExistsFact and its own passed fact, which
 * AllAutoRulesCompletedRule checks.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    /// <summary>
    /// Rule to add a rack if not exist
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        /// <inheritdoc cref="IRule.When" />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }

        /// <inheritdoc cref="IRule.Then" />
        public override void Then()
        {
            base.Then();

            // New racks and slots are created in the global solution graph, not in the per-device
            // graph. If no global graph is registered, the rule stops with an exception.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (solutionGraph == null)
            {
                throw new NullReferenceException("solutionGraph");
            }

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                var rackOfDevice = deviceGraph.GetRacks(device).ToList();
                if (!rackOfDevice.Any())
                {
                    rackOfDevice.Add(CreateNewRack(solutionGraph, device));
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
                else
                {
                    var restructured = false;
                    foreach (var rack in rackOfDevice)
                    {
                        if (CreateSlots(solutionGraph, rack))
                        {
                            restructured = true;
                        }
                    }

                    // The subgraph is replaced only when at least one rack received new slots.
                    // Racks that already have slots are left as they are.
                    if (restructured) RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }

            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        /// <inheritdoc cref="BaseDeviceAutoRule.OnDeviceSelected(ISolutionGraph)" />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        private Rack CreateNewRack(ISolutionGraph solutionGraph, Device device)
        {
            // Each new rack gets a fixed order number, an order quantity of 1, and "Auto" for
            // length and height. MustChangedRackLengthAndHeightAutoRule later turns these into a
            // concrete rack.
            Rack rack = solutionGraph.CreateRack(device, "6ES7194-4GA00-0AA0");
            rack.ProposedOrderQuantity = 1;
            rack.AddProperty("RackLength", "Auto");
            rack.AddProperty("RackHeight", "Auto");

            CreateSlots(solutionGraph, rack);
            return rack;
        }

        private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
        {
            var slots = rack.GetSlots(solutionGraph, false);
            // Returns false for a rack that already has slots, so a second call never adds another
            // set.
            if (slots.Any())
                return false;

            // Names for 18 slots come from the helper. The method returns true only if the graph
            // actually created slots.
            var slotNames = Cyravex.Business.SelectionTool.Specific.IoSystems.Pro.Et200ProHelper.CreateSlotNames(18);
            var newSlots = solutionGraph.CreateSlots(rack, slotNames);
            return newSlots.Any();
        }
    }
}
