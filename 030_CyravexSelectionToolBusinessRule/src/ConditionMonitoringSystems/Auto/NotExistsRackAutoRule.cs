using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ConditionMonitoringSystems.Auto
{
    /// <summary>
    /// Creates a rack for CMS1000/CMS2000 devices without one.
    /// - CMS1000/CMS2000 require the create rack rule because rack is implicit/configuring
    /// </summary>
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        #region Public Constructors

        [DebuggerNonUserCode]
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }
        #endregion
        #region Private Static Properties

        /// <summary>
        /// A new list is built on every access. Devices of these types get a central default rack.
        /// </summary>
        private static List<string> IndustrialControlsDeviceTypes => new List<string> { "SimocodeProS", "SimocodeProV", "CMS1000", "CMS2000" };

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Always returns true, so callers always replace the subgraph. Slots come from the product
        /// catalogue unless the rack is the generic "Rack" or the device is a CMS type; otherwise,
        /// or if the catalogue gives no slot types, a single default slot is added.
        /// </summary>
        private bool CreateSlots(ISolutionGraph solutionGraph, string deviceTypeId, Rack rack)
        {
            bool created = false;

            var noRackConcreteDevices = new List<string>()
            {
                "CMS1000",
                "CMS2000"
            };

            // Only create slots automatically in racks other than the default mlfb (CMS1000/CMS2000 may already exist single or central racks when we add slots for the non automatic create rack rule)
            if (rack.Mlfb != "Rack" && !noRackConcreteDevices.Contains(deviceTypeId))
            {
                // create rack slots
                foreach (var slotType in ProductService.GetSlotTypes(rack.Mlfb, deviceTypeId, rack.RackType)
                                                       .OrderBy(item => item.SlotPositionInRack))
                {
                    var slot = SolutionFactory.CreateSlot(slotType);
                    rack.Add(slot, solutionGraph);

                    created = true;
                }
            }

            if (!created)
            { 
                // create default/non-existend rack slot
                var slot = SolutionFactory.CreateSlot("");
                rack.Add(slot, solutionGraph);
            }

            return true;
        }

        #endregion
        #region Protected Instance Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Devices with this product type are skipped entirely.
            if (device.ProductType == "DalrilinActConfigurator")
                return;

            var racks = deviceGraph.GetRacks(device).ToList();

            bool changed = false;

            foreach (var rack in racks)
            {
                // Racks that already have slots are left unchanged.
                if (rack.GetSlots(deviceGraph).Any())
                    continue;

                // create rack default slot
                if (CreateSlots(SolutionGraph, "S7_1200", rack))
                    changed = true;
            }

            // update sub graph with changes made
            if (changed)
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);

            // we need to inform other rules that the now existing racks
            // need to have a slot created
            if (!racks.Any())
            {
                // Devices without any rack are deferred to Then, where a rack is created for them.
                WhenResults.Add(new RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                });
            }
        }

        #endregion
        #region Public Instance Methods

        public override void Then()
        {
            base.Then();
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);

                Rack rack;

                if (IndustrialControlsDeviceTypes.Contains(device.DeviceTypeId))
                {
                    // for industrial control products, the default backplane is an 6ES5710-8MA11
                    rack = solutionGraph
                        .CreateRack(device, "6ES5710-8MA11");

                    // The auto-created rack is given an order quantity of zero.
                    rack.ProposedOrderQuantity = 0;
                    rack.RackType = "Central";
                }
                else
                {
                    rack = solutionGraph
                        .CreateRack(device, "Rack");

                    rack.ProposedOrderQuantity = 0;
                    rack.RackType = null;
                }

                if (CreateSlots(solutionGraph, device.DeviceTypeId, rack))
                {
                    // update solution graph
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }

            // Marked done even if no device needed a rack.
            MarkAsDone<NotExistsRackAutoRule>();
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;

            // Only condition monitoring device types are visited.
            return IterateDevices(d => DeviceTypes.ConditionMonitoringSystems.All.Contains(d.DeviceTypeId));
        }
        #endregion
    }
}
