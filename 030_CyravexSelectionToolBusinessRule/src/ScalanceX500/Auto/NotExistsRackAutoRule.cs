/*
 * Gives each ScalanceX500 device without a rack a copy of a template rack. When lets the base
 * class visit matching devices, and OnDeviceSelected records the graph of each rackless device in
 * WhenResults. Then reads those graphs back, copies the first Rack fact resolved for this rule
 * into a new rack per device, adds it and replaces the device subgraph. It inserts a
 * RulePassedFact for this rule even when no template is found.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX500.Auto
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
            var racks = deviceGraph.GetRacks(device);
            // A null result from GetRacks counts as no rack, so that device is also recorded for a
            // new rack.
            if (racks != null &&
                racks.Any())
            {
                return;
            }

            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }

        public override void Then()
        {
            base.Then();
            var globalGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();
            // Only the first Rack fact bound to this rule is used. If there is none, every
            // recorded device stays without a rack.
            var rack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (null != rack)
            {
                foreach (var deviceGraph in deviceGraphs)
                {
                    var device = GetDevice(deviceGraph);
                    var newRack = SolutionFactory.CreateRack(rack.Mlfb);

                    // All template properties except Id are copied onto the new rack.
                    foreach (var pair in rack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                    {
                        newRack.AddProperty(pair.Key, pair.Value);
                    }

                    // Quantity is fixed at one, and IsOrder follows the device rather than the
                    // template.
                    newRack.ProposedOrderQuantity = 1;
                    newRack.RackType = rack.RackType;
                    newRack.IsOrder = device.IsOrder;
                    newRack.Name = rack.Name;

                    device.Add(newRack, globalGraph);
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalGraph, FactLocator);
                }
            }
            FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
        }

        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "ScalanceX500" == d.DeviceTypeId);
        }
    }
}
