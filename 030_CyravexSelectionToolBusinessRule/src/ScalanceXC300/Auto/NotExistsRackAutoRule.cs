/*
 * Auto rule that adds a copy of a Rack fact to each ScalanceXC300 device lacking a Central rack.
 * When records those device graphs through IterateDevices and OnDeviceSelected, then marks the
 * rule done at once. Then clones the first resolved Rack for each recorded device, sets the new
 * rack's network interfaces and ports, and updates the device graph.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC300.Auto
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
            IterateDevices(d => d.DeviceTypeId == "ScalanceXC300");
            // Done is set here, before Then has added any rack and whether or not a device
            // matched. Rules that only check IsDone can therefore proceed ahead of the rack
            // insertion.
            MarkAsDone<NotExistsRackAutoRule>();
            return true;
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var results = GetWhenResultObjects<ISolutionGraph>();
            var rack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            // Without a Rack fact, no recorded device gets a rack.
            if (null == rack)
                return;

            foreach (var deviceGraph in results)
            {
                var device = GetDevice(deviceGraph);
                var newRack = SolutionFactory.CreateRack(rack.Mlfb);

                // Every property except Id is copied, so the clone keeps its own identity. The
                // quantity is fixed at 1, and IsOrder follows the device.
                foreach (var property in rack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                    newRack.AddProperty(property.Key, property.Value);

                newRack.ProposedOrderQuantity = 1;
                newRack.RackType = rack.RackType;
                newRack.IsOrder = device.IsOrder;
                newRack.Name = rack.Name;

                device.Add(newRack, solutionGraph);
                SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(newRack, SolutionGraph, ProductService);
                UpdateDeviceGraphForOtherRules(device);
            }
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // All returns true for a device with no racks. So both rackless devices and devices
            // with only non-Central racks are recorded.
            if (deviceGraph.GetRacks(device).All(rack => rack.RackType != "Central"))
            {
                WhenResults.Add(new RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                });
            }
        }
    }
}
