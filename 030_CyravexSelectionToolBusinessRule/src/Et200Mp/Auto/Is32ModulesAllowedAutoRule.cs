/*
 * Adds or removes the slot named "32" on the first unplugged rack of ET200_MP devices. It runs
 * only after an IRackExistsFact has been inserted. OnDeviceSelected queues graph and device pairs.
 * Then inspects slot "0" for each pair. If that slot holds a module, slot 32 is removed and its
 * articles are moved onto the device. Otherwise slot 32 is added when the rack has more than 16
 * slots. Each change is written back into the global graph, and a passed fact is recorded.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

public class Is32ModulesAllowedAutoRule : BaseDeviceAutoRule
{
    public Is32ModulesAllowedAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return;

        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
    }

    private void SlotCount32Allowed(ISolutionGraph deviceGraph, Device device, Rack rack)
    {
        if (deviceGraph == null || null == device || null == rack)
            return;

        // An existing slot 32 stops the method, so repeated runs do not add a duplicate.
        if (rack.GetSlots(deviceGraph, (Slot slot) => slot.Name == "32")
                .Any())
            return;

        var slot = new Slot
        {
            Name = "32", SlotPositionInRack = 33
        };

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        // The new slot goes at position 33 in the global graph.
        rack.Add(slot, 33, solutionGraph);
        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
    }

    private void SlotCount32NotAllowed(ISolutionGraph deviceGraph, Device device, Rack rack)
    {
        var slot = rack.GetSlots(deviceGraph, (Slot slot) => slot.Name == "32")
                       .ToList();

        if (!slot.Any())
            return;

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        var modules = slot.First()
                          .GetArticlesAll(deviceGraph, false);

        if (modules != null)
        {
            // Articles in slot 32 are unplugged and plugged directly onto the device, so they stay
            // in the solution after the slot is removed.
            foreach (var module in modules)
            {
                solutionGraph.UnPlug(module);
                solutionGraph.Plug(device, module);
            }
        }

        rack.RemoveSlot(slot.First()
                            .SlotPositionInRack, solutionGraph);

        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
    }

    public override void Then()
    {
        base.Then();

        var whenResults = GetWhenResultObjects<object[]>();
        foreach (var whenResult in whenResults)
        {
            // Only the two-element arrays queued by OnDeviceSelected are processed.
            if (whenResult.Length != 2)
                continue;

            var deviceGraph = whenResult[0] as ISolutionGraph;
            var device = whenResult[1] as Device;
            if (deviceGraph == null || null == device)
                continue;

            var unpluggedRack = device.GetArticlesUnplugged<Rack>(deviceGraph)
                                      .FirstOrDefault();
            if (null == unpluggedRack)
                continue;

            var slot = unpluggedRack.GetSlot(deviceGraph, (Slot slot) => slot.Name == "0");
            if (null == slot)
                continue;

            var module = slot.PluggedModule(deviceGraph);
            // An occupied slot 0 always leads to removal, whatever the slot count.
            if (null != module)
            {
                SlotCount32NotAllowed(deviceGraph, device, unpluggedRack);
                continue;
            }

            var slotCount = unpluggedRack.GetSlots(deviceGraph, false)
                                         .Count();

            // For example, 33 slots add slot 32, while 16 or fewer change nothing.
            if (slotCount > 16)
                SlotCount32Allowed(deviceGraph, device, unpluggedRack);
        }

        FactLocator.Insert(new RulePassedFact<Is32ModulesAllowedAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        var passed = FactLocator.Resolve<IRackExistsFact>(this)
                                .Any();

        if (!passed)
            return false;

        return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
    }
}
