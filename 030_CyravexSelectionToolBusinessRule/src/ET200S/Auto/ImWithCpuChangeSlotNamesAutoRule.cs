/*
 * Renames the slots of each ET200_S device's first unplugged rack, depending on whether a module
 * from the "Cpu" article group is plugged in the device's racks. OnDeviceSelected records one
 * RuleConstraint per matching device graph. Then reads those graphs back, compares the name at
 * slot index 1 against the expected constant, and renames only on a mismatch. A RulePassedFact is
 * inserted once, after all graphs have been processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200S.Auto;

public class ImWithCpuChangeSlotNamesAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// ImSlotNameCpu is the name given to slot index 0 when a CPU is plugged. ImSlotName is the
    /// name the non-CPU numbering produces for its first named slot.
    /// </summary>
    private const string ImSlotNameCpu = "2";
    private const string ImSlotName = "0";

    public ImWithCpuChangeSlotNamesAutoRule()
    {
        RuleType = "Auto";
    }
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d=>d.DeviceTypeId == "ET200_S");
    }

    public override void Then()
    {
        base.Then();

        // A missing global solution graph aborts the whole pass with an exception before any
        // device is touched.
        if (FactLocator.ResolveGlobal<ISolutionGraph>() is not { } solutionGraph)
        {
            throw new NullReferenceException("solutionGraph");
        }
        var deviceGraphs = GetWhenResultObjects<ISolutionGraph>();

        foreach (var deviceGraph in deviceGraphs)
        {
            var device = GetDevice(deviceGraph);
            var cpuInRackIm = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Cpu", deviceGraph, ProductService).Any();
            // Devices whose graph yields no rack are skipped without renaming.
            var rack = deviceGraph.GetRacks(device).ToList().FirstOrDefault();
            if (null == rack)
            {
                continue;
            }
            // imSlots[1] is read unconditionally below, so this rack is expected to have at least
            // two slots.
            var imSlots = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault().GetSlots(deviceGraph).ToList();

            if (cpuInRackIm && imSlots[1].Name != ImSlotNameCpu)
            {
                RenameSlotsForCpu(imSlots);
            }
            else if (!cpuInRackIm && imSlots[1].Name != ImSlotName)
            {
                RenameSlotsWithoutCpu(imSlots);
            }
        }
        FactLocator.Insert(new RulePassedFact<ImWithCpuChangeSlotNamesAutoRule>(), this);
    }

    /// <summary>
    /// Numbers named slots 0, 1, 2 and so on, in enumeration order. Slots with a null or empty name
    /// are skipped and use up no number; for example, names A, "", B become 0, "", 1.
    /// </summary>
    private static void RenameSlotsWithoutCpu(IEnumerable<Slot> slots)
    {
        var slotNumber = 0;
        foreach (var slot in slots)
        {
            if (string.IsNullOrEmpty(slot.Name))
            {
                continue;
            }

            slot.Name = $"{Convert.ToInt32(slotNumber)}";
            slotNumber++;
        }
    }

    /// <summary>
    /// Gives slot index 0 the name ImSlotNameCpu, then numbers each named slot with
    /// SlotPositionInRack above 0 from 4 upward; for example, three such slots become 4, 5, 6.
    /// Unnamed slots keep their empty name and use up no number.
    /// </summary>
    private static void RenameSlotsForCpu(IList<Slot> imSlots)
    {
        imSlots[0].Name = ImSlotNameCpu;

        var slotNumber = 4; //e.g. 4 & 5 before


        //Get all PN-slots
        var pnSlots = imSlots.Where(s => s.SlotPositionInRack > 0);
        foreach (var pnSlot in pnSlots)
        {
            if (string.IsNullOrEmpty(pnSlot.Name))
            {
                continue;
            }

            pnSlot.Name = $"{Convert.ToInt32(slotNumber)}";
            slotNumber++;
        }
    }

    /// <summary>
    /// Only records the graph here. All renaming happens in Then.
    /// </summary>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }
}
