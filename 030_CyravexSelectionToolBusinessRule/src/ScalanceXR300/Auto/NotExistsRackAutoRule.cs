/*
 * Gives each ScalanceXR300 device that has no rack a copy of a template rack. When selects XR300
 * devices, and OnDeviceSelected records each rackless device graph as a when result. Then copies
 * the Rack fact resolved for this rule into each of those devices and swaps the updated device
 * into the project graph. The passed fact is inserted whether or not a template rack exists.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXR300.Auto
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

            return IterateDevices(d => "ScalanceXR300" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();

            var project = this.FactLocator.ResolveGlobal<ISolutionGraph>();
            var devices = this.GetWhenResultObjects<ISolutionGraph>();
            // Only the first Rack fact is used as the template; if there is none, no device
            // changes.
            var rack = this.FactLocator.Resolve<Rack>(this).FirstOrDefault();

            if (null != rack)
            {

                foreach (var deviceGraph in devices)
                {

                    var device = GetDevice(deviceGraph);

                    var newRack = SolutionFactory.CreateRack(rack.Mlfb);
                    // Every property except Id is copied, so the new rack does not take over the
                    // template's Id value.
                    foreach (var kvp in rack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                    {
                        newRack.AddProperty(kvp.Key, kvp.Value);
                    }

                    newRack.ProposedOrderQuantity = 1;
                    newRack.RackType = rack.RackType;
                    newRack.IsOrder = device.IsOrder;
                    newRack.Name = rack.Name;

                    device.Add(newRack, project);

                    RuleHelper.ReplaceDeviceSubGraph(
                        deviceGraph, device, this, project, FactLocator);
                }
            }

            FactLocator.Insert(new Cyravex.Rule.Fact.RulePassedFact<NotExistsRackAutoRule>(), this);
        }


        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var racks = deviceGraph.GetRacks(device);

            // A null rack list and an empty one both count as having no rack.
            if (racks == null || !racks.Any())
            {
                this.WhenResults.Add(new Rule.RuleConstraint
                {
                    Object = deviceGraph,
                    Rule = this
                });
            }
        }
    }
}
