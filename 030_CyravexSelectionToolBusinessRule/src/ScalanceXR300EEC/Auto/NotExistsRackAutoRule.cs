/*
 * Gives each ScalanceXR300EEC device that has no rack a copy of a Rack fact resolved from the fact
 * store. OnDeviceSelected, driven by When, records each rackless device graph as a When result.
 * Then reads those results back, builds a rack for each one, attaches it and replaces the device
 * subgraph. Then inserts its passed fact whether or not a rack was added, which unblocks
 * CreateDc24VoltNetworkInterfaceAutoRule and AllAutoRulesCompletedRule.
 */
using System;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300EEC.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "ScalanceXR300EEC" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            // These are the device graphs that OnDeviceSelected added to WhenResults while When
            // ran.
            var results = GetWhenResultObjects<ISolutionGraph>();

            // Only the first resolved Rack fact serves as the template. With none, no device gets
            // a rack, but the passed fact below is still inserted.
            var rack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (rack != default(Rack))
            {
                foreach (var result in results)
                {
                    var device = GetDevice(result);

                    var newRack = SolutionFactory.CreateRack(rack.Mlfb);
                    // Every property except Id is copied, so the new rack does not take over the
                    // template's Id.
                    foreach (var item in rack.GetPropertyDictionary().Where(n => (n.Key != "Id")))
                    {
                        newRack.AddProperty(item.Key, item.Value);
                    }
                    // The quantity is fixed at 1, and the order flag follows the device rather
                    // than the template.
                    newRack.ProposedOrderQuantity = 1;
                    newRack.RackType = rack.RackType;
                    newRack.IsOrder = device.IsOrder;
                    newRack.Name = rack.Name;
                    
                    device.Add(newRack, solutionGraph);
                    // The device's subgraph is replaced through RuleHelper right after the rack is
                    // added, once per rackless device.
                    RuleHelper.ReplaceDeviceSubGraph(result, device, this, solutionGraph, FactLocator);
                }
            }
                
            FactLocator.Insert(new RulePassedFact<Auto.NotExistsRackAutoRule>(), this);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            var racks = deviceGraph.GetRacks(device);
            // A null rack list and an empty one both count as a missing rack.
            if (racks == null || !racks.Any())
            {
                WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
            }
        }
    }
}
