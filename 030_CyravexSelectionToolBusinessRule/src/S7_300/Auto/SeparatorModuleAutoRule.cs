/*
 * Keeps separator modules in S7-300 racks consistent with their SIL3 modules. For each unplugged
 * rack, it first removes unnamed slots that have nothing plugged in. If the rack holds a
 * SeparatorModuleRequired module with FailsafeType Sil3 and has no separator yet, it inserts a new
 * slot at the position of the first such module's slot. That slot receives an ordered separator
 * module. In a rack with no such module, separator modules and their slots are removed. All
 * changes go to the global solution graph and lead to one subgraph rebuild.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class SeparatorModuleAutoRule : BaseDeviceAutoRule
{
    public SeparatorModuleAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var selectionSolutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);
        var changed = false;

        foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph).ToList())
        {
            // Collected from the device graph before the empty-slot cleanup below runs.
            var notSeparatorWithSil3Modules = rack.GetPluggedModules(deviceGraph).Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "SeparatorModuleRequired") && m["FailsafeType"] as string == "Sil3").ToList();

            foreach (var emptyPlacedSlots in rack.GetSlots(selectionSolutionGraph, false).Where(slot => string.IsNullOrEmpty(slot.Name) && slot.PluggedModule(selectionSolutionGraph) == null).ToList())
            {
                rack.RemoveSlot(emptyPlacedSlots, selectionSolutionGraph);
                changed = true;
            }

            if (notSeparatorWithSil3Modules.Any())
            {
                // An existing separator is kept and the rack is skipped, so the removal further
                // down never runs for a rack that needs a separator.
                if (rack.GetPluggedModules(deviceGraph).Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "SeparatorModule")))
                {
                    continue;
                }

                var slot = notSeparatorWithSil3Modules.First().GetSlotsIncoming(deviceGraph).First();

                var newSlot = new Slot();

                rack.InsertSlot(newSlot, slot.SlotPositionInRack, selectionSolutionGraph);

                var separatorModule = new Module("6ES7195-7KF00-0XA0")
                {
                    IsOrder = true
                };

                newSlot.Add(separatorModule, selectionSolutionGraph);

                changed = true;

                // break leaves the rack loop, so racks after this one are not visited in this
                // pass. The rebuild below still runs because changed is true.
                break;
            }

            // Reached only when the rack holds no SIL3 module needing a separator, so each
            // separator found here is removed together with its slot.
            var separatorModules = rack.GetPluggedModules(deviceGraph).Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "SeparatorModule"));

            foreach (var separatorModule in separatorModules)
            {
                var slot = separatorModule.GetSlotsIncoming(deviceGraph).FirstOrDefault();

                // A separator without an incoming slot is skipped, since there is no slot to
                // remove.
                if (null == slot)
                {
                    continue;
                }

                selectionSolutionGraph.Remove(separatorModule);
                rack.RemoveSlot(slot, selectionSolutionGraph);
                changed = true;
            }
        }

        if (changed)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, selectionSolutionGraph, FactLocator);
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "S7_300" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<SeparatorModuleAutoRule>(), this);
    }
}
