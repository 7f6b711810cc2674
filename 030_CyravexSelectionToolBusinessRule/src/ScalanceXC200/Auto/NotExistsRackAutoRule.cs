/*
 * Auto rule that gives each ScalanceXC200 device without any rack a copy of a Rack fact from the
 * fact store. When drives IterateDevices, and OnDeviceSelected records each rackless device graph
 * in WhenResults. Then clones the first resolved Rack into every recorded device and replaces the
 * device subgraph. Whether or not anything was added, Then inserts a RulePassedFact and marks the
 * rule done; SetRackInfoAutoRule waits on that fact.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXC200.Auto
{
    public class NotExistsRackAutoRule : BaseDeviceAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Only a device with zero racks is recorded. A device that has any rack is left
            // untouched.
            if (deviceGraph.GetRacks(device).ToList().Any() == false)
            {

                WhenResults.Add(new RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                });
            }
        }

        public override void Then()
        {
            base.Then();
            // With no recorded graphs there is nothing to add. The rule still publishes the passed
            // fact and the done mark that dependent rules need.
            if (WhenResults == null || WhenResults.Any() == false)
            {
                FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
                MarkAsDone<NotExistsRackAutoRule>();
                return;
            }

            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var results = GetWhenResultObjects<ISolutionGraph>();
            // The first Rack fact serves as the template. If there is none, no device gets a rack,
            // but the rule still passes below.
            var rack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (rack != null)
            {
                foreach (var deviceGraph in results)
                {
                    var device = GetDevice(deviceGraph);
                    // Each device gets its own new rack. Every property except Id is copied, so
                    // the clone keeps its own identity.
                    var newRack = SolutionFactory.CreateRack(rack.Mlfb);

                    foreach (var property in rack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                        newRack.AddProperty(property.Key, property.Value);

                    // The order quantity is fixed at 1, and IsOrder follows the owning device
                    // rather than the template.
                    newRack.ProposedOrderQuantity = 1;
                    newRack.RackType = rack.RackType;
                    newRack.IsOrder = device.IsOrder;
                    newRack.Name = rack.Name;

                    device.Add(newRack, solutionGraph);
                    // This runs after device.Add, so the replacement is made with the device that
                    // already holds the new rack.
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
            MarkAsDone<NotExistsRackAutoRule>();
        }

        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "ScalanceXC200" == d.DeviceTypeId);
            }

            return false;
        }
    }
}
