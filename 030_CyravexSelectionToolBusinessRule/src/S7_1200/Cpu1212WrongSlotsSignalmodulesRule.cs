/*
 * Flags an S7_1200 device whose Cpu1212C module has articles plugged more than two slots to its
 * right. OnDeviceSelected walks each rack's slots until it finds a module in that article group.
 * It then passes that rack and slot to CheckRightNeighbor, which orders the rack's slots by
 * position and reports each occupied slot beyond the allowed range.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class Cpu1212WrongSlotsSignalmodulesRule : BaseDeviceRuleS71200
{
    public Cpu1212WrongSlotsSignalmodulesRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// The loop starts three positions after the CPU. With the CPU at index 0, indices 1 and 2 may
    /// hold articles, and each occupied slot from index 3 onward adds its own violation.
    /// </summary>
    private void CheckRightNeighbor(Rack rack, Slot cpuSlot, ISolutionGraph deviceGraph, Device device)
    {
        var orderedSlots = rack.GetSlots(deviceGraph).ToList();
        if (orderedSlots.Any())
        {
            orderedSlots = orderedSlots.OrderBy(slot => slot.SlotPositionInRack).ToList();
        }
        for (var i = orderedSlots.IndexOf(cpuSlot) + 1 + 2; i < orderedSlots.Count; i++)
        {
            if (orderedSlots[i].GetArticlesAll(deviceGraph).Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] {2, 3}
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
        foreach (var rack in racks)
        {
            var slots = rack.GetSlots(deviceGraph);
            foreach (var slot in slots)
            {
                var module = deviceGraph.GetModule(slot);
                if (null != module && ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu1212C"))
                {
                    CheckRightNeighbor(rack, slot, deviceGraph, device);
                    // Only the first matching CPU is checked; the method ends here.
                    return;
                }
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
