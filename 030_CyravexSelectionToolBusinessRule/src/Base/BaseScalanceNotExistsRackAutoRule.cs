/*
 * Adds a rack to devices that have none. OnDeviceSelected queues a device graph only when its
 * device has no racks. Then builds a new rack for each queued device from the first Rack fact in
 * this rule's context, adds it to the device in the global graph and replaces the device subgraph.
 * When no Rack fact is found, Then changes nothing.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public class BaseScalanceNotExistsRackAutoRule : BaseDeviceAutoRule
{
    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();
        var scalanceRack = FactLocator.Resolve<Rack>(this).FirstOrDefault();

        if (null != scalanceRack) 
        {
            foreach (var deviceGraph in deviceGraphs)
            {
                var device = GetDevice(deviceGraph);
                var rack = SolutionFactory.CreateRack(scalanceRack.Mlfb);

                // Every property except Id is copied, so the template rack's identifier is not
                // carried over to the new rack.
                foreach (var property in scalanceRack.GetPropertyDictionary().Where(n => n.Key != "Id"))
                {
                    rack.AddProperty(property.Key, property.Value);
                }

                rack.ProposedOrderQuantity = 1;
                rack.RackType = scalanceRack.RackType;
                rack.IsOrder = device.IsOrder;
                rack.Name = scalanceRack.Name;

                device.Add(rack, solutionGraph);

                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        var allRacks = deviceGraph.GetRacks(device);

        if (null == allRacks || !allRacks.Any())
        {
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
        }
    }
}
