/*
 * Gives each ScalanceX300 device that has no rack a copy of a template rack. When lets the base
 * class visit matching devices, and OnDeviceSelected records the graph of each rackless device in
 * WhenResults. Then reads those graphs back, builds one new rack per device from the first Rack
 * fact resolved for this rule, adds it to the device and replaces the device subgraph. It inserts
 * a RulePassedFact for this rule even when no template rack is found.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto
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
            // A device with any rack is left alone and is not recorded for Then.
            if (deviceGraph.GetRacks(device).ToList().Any())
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
            // Only the first Rack fact bound to this rule serves as the template. Without one, no
            // rack is created for any recorded device.
            var rack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (null != rack)
            {
                foreach (var deviceGraph in deviceGraphs)
                {
                    var device = GetDevice(deviceGraph);
                    var newRack = SolutionFactory.CreateRack(rack.Mlfb);

                    // Every template property except Id is copied, so the template's Id is not
                    // carried onto the new rack.
                    foreach (var pair in rack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                    {
                        newRack.AddProperty(pair.Key, pair.Value);
                    }

                    // The new rack is proposed once and takes the device's IsOrder flag rather
                    // than the template's.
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
                   IterateDevices(d => "ScalanceX300" == d.DeviceTypeId);
        }
    }
}
