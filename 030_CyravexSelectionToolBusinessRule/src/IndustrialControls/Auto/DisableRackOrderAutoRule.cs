/*
 * Clears the order flag on unplugged racks of MS_M200D devices. OnDeviceSelected collects the
 * racks with IsOrder set and stores them, together with the device graph and the device, as a
 * three-element object array. Then unpacks each array, sets IsOrder to false on every rack and
 * replaces the device subgraph in the global solution graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls.Auto;

public class DisableRackOrderAutoRule : BaseDeviceAutoRule
{
    protected override void OnDeviceSelected(ISolutionGraph? deviceGraph)
    {
        if (null == deviceGraph)
        {
            return;
        }

        var device = GetDevice(deviceGraph);

        if (null == device)
           return;

        var orders = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList()
                                            .Where(rack => rack.IsOrder).ToList();

        if (orders.Any())
        {
            // A device without ordered unplugged racks adds no result, so Then leaves it
            // untouched.
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, orders }, this));
        }
    }

    public override void Then()
    {
        base.Then();

        var solution = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var whenResult in GetWhenResultObjects<object[]>())
        {
            // Entries of any other length are skipped; the order graph, device, racks must match
            // what OnDeviceSelected stored.
            if (whenResult.Length != 3) continue;
            var deviceGraph = whenResult[0] as ISolutionGraph;
            var device = whenResult[1] as Device;
            // The stored list comes from ToList, which yields a List<Rack>, so this cast to
            // IList<Rack> succeeds.
            var orders = whenResult[2] as IList<Rack>;

            if (deviceGraph != null && device != null && orders != null)
            {
                foreach (var order in orders)
                {
                    order.IsOrder = false;
                }

                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solution, FactLocator);
            }
        }

        // The passed fact is inserted even when no device had ordered racks, so the completion
        // rule is not blocked.
        FactLocator.Insert(new RulePassedFact<DisableRackOrderAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When()) return false;


        return IterateDevices(new Func<Device, bool>(d => d.DeviceTypeId == "MS_M200D"));
    }

}
