/*
 * Base rule that works on solution-graph facts device by device. When resolves every
 * ISolutionGraph fact and records the collection as a when-result. IterateDevices then reads that
 * record, removes WhenResults[0], and tests the first Device of each graph with a predicate,
 * calling both OnDeviceSelected hooks for each match. Helper methods find the resolved graph that
 * contains a device so it can be replaced or retracted.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules;

public class PureBaseDeviceRule : BaseRule
{
    protected Device GetDevice(ISolutionGraph deviceGraph)
    {
        ArgumentNullException.ThrowIfNull(deviceGraph, nameof(deviceGraph));

        return deviceGraph.GetIdentifiables<Device>().FirstOrDefault();
    }

    protected bool IterateDevices(Func<Device, bool> predicate)
    {
        var whenResults = GetWhenResultObjects<IEnumerable<ISolutionGraph>>().FirstOrDefault();
        if (whenResults == null) { return false; }

        // This removal happens before the loop, so the record is consumed even when no device
        // matches.
        WhenResults.Remove(WhenResults[0]);

        bool returnVal = false;
        foreach (var deviceGraph in whenResults)
        {
            var device = GetDevice(deviceGraph);

            // Graphs without a Device, or whose device fails the predicate, are skipped. Every
            // graph is visited, and the method returns true if at least one device matched.
            if (null == device || !predicate.Invoke(device)) { continue; }

            // The graph hook runs before the device hook for each match.
            OnDeviceSelected(deviceGraph);
            OnDeviceSelected(device);

            returnVal = true;
        }

        return returnVal;
    }

    protected virtual void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
    }

    protected virtual void OnDeviceSelected(Device device)
    {
    }

    protected void UpdateDeviceGraphForOtherRules(Device device)
    {
        RuleHelper.ReplaceDeviceSubGraph(DeviceGraph(device), device, this, SolutionGraph, FactLocator);
    }

    protected void RetractDeviceGraph(Device forDevice)
    {
        var deviceGraph = DeviceGraph(forDevice);
        if (deviceGraph != null) { FactLocator.Retract(deviceGraph); }
    }

    private ISolutionGraph? DeviceGraph(Device forDevice)
    {
        // Returns null when no resolved graph contains the device, and RetractDeviceGraph then
        // does nothing.
        return FactLocator.Resolve<ISolutionGraph>(this).FirstOrDefault(g => g.ExistsIdentifiable(forDevice));
    }

    public override bool When()
    {
        if (!base.When()) { return false; }

        var graphs = FactLocator.Resolve<ISolutionGraph>(this);
        // With no graph facts the rule does not fire and records nothing.
        if (!graphs.Any()) { return false; }

        WhenResults.Add(new RuleConstraint { Object = graphs, Rule = this });

        return true;
    }
}
