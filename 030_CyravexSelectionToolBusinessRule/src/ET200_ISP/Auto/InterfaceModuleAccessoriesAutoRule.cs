/*
 * Makes sure the interface module slots of each ET200_ISP device carry a terminal module that
 * suits the device's redundancy setting. Whenever the base check passes, When runs IterateDevices,
 * marks the rule done and returns true, whether or not anything changed. For each device,
 * OnDeviceSelected edits the global graph. It either puts the redundant code on the first
 * interface slot and clears the second slot, or picks a screw or spring single code for the first
 * slot. Any change is passed on through UpdateDeviceGraphForOtherRules.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto;

public class InterfaceModuleAccessoriesAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Codes already in a slot that count as fitting, so AddOrReplaceTerminalModule leaves them
    /// alone. The single list accepts 6ES7193-7AA11-0AA0 even though AdjustSingle never adds it.
    /// </summary>
    private static readonly string[] RedundantImTerminalModules = new[] { "6ES7193-7AB00-0AA0" };
    private static readonly string[] SingleImTerminalModules = new[] { "6ES7193-7AA00-0AA0", "6ES7193-7AA10-0AA0", "6ES7193-7AA11-0AA0" };

    public InterfaceModuleAccessoriesAutoRule()
    {
        RuleType = "Auto";
    }

    private bool AdjustRedundant(ISolutionGraph graph, Device device)
    {
        var imSlots = InterfaceModuleSlots(graph, device).ToList();
        // The non-short-circuit | makes sure the second slot's terminal module is removed even
        // when the first call already reported a change. This needs at least two interface module
        // slots, or the indexing throws.
        return AddOrReplaceTerminalModule(graph, imSlots[0], "6ES7193-7AB00-0AA0", RedundantImTerminalModules)
               | RemoveTerminalModule(graph, imSlots[1]);
    }

    private bool AdjustSingle(ISolutionGraph graph, Device device)
    {
        var imSlot = InterfaceModuleSlots(graph, device).First();
        // Example: 3 screw and 3 spring accessories give a tie, which picks 6ES7193-7AA00-0AA0.
        var tmMlfb = PreferScrewContacts(graph, device) ? "6ES7193-7AA00-0AA0" : "6ES7193-7AA10-0AA0";
        return AddOrReplaceTerminalModule(graph, imSlot, tmMlfb, SingleImTerminalModules);
    }

    /// <summary>
    /// Returns false when the slot is empty or its terminal module is already acceptable; otherwise
    /// it adds the given code, or removes the old module first and then adds it, and returns true.
    /// </summary>
    private bool AddOrReplaceTerminalModule(ISolutionGraph graph, Slot slot, string mlfb, IEnumerable<string> acceptableMlfbs)
    {
        var im = slot.PluggedModule(graph);
        if (null == im)
            return false;

        var tm = GetTerminalModule(graph, slot);
        if (null == tm)
        {
            AddAccessory(graph, im, mlfb);
        }
        else if (!acceptableMlfbs.Contains(tm.Mlfb))
        {
            // replace
            graph.Remove(tm);
            AddAccessory(graph, im, mlfb);
        }
        else
        {
            return false;
        }

        return true;
    }

    private bool RemoveTerminalModule(ISolutionGraph graph, Slot slot)
    {
        var tm = GetTerminalModule(graph, slot);
        if (null == tm)
            return false;

        graph.Remove(tm);
        return true;
    }

    private static void AddAccessory(ISolutionGraph graph, Module parent, string mlfb)
    {
        var accessory = SolutionFactory.CreateAccessory(mlfb);
        accessory.AddProperty("CreatedByAutoRule", bool.TrueString);
        parent.Add(accessory, graph);
    }

    private bool PreferScrewContacts(ISolutionGraph graph, Device device)
    {
        var screwCounter = CountAccessories(graph, device, "TerminalModuleScrewContacts");
        var springCounter = CountAccessories(graph, device, "TerminalModuleSpringContacts");

        return screwCounter >= springCounter;
    }

    private int CountAccessories(ISolutionGraph graph, Device device, string articleGroup)
    {
        return SolutionProductHelper
            .GetAccessoryInDeviceByArticleGroup(device, articleGroup, graph, ProductService)
            .Count();
    }

    private Article GetTerminalModule(ISolutionGraph graph, Slot slot)
    {
        return slot.GetArticlesAll(graph).FirstOrDefault(IsTerminalModule);
    }

    private bool IsTerminalModule(Article accessory)
    {
        return ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Terminalmodule");
    }

    private static IOrderedEnumerable<Slot> InterfaceModuleSlots(ISolutionGraph graph, Device device)
    {
        // First throws if the device has no rack; only the first rack's interface slots are used,
        // in position order.
        return device.GetArticlesUnplugged<Rack>(graph)
            .First()
            .GetSlots(graph, Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper.IsInterfaceModuleSlot)
            .OrderBy(im => im.SlotPositionInRack);
    }

    private static bool RedundantInterfaceModule(Device device)
    {
        return device.GetKeyValueAsBool("RedundantInterfacemodule");
    }

    protected override void OnDeviceSelected(Device device)
    {
        // Edits go to the global solution graph, not to a per-device graph.
        var graph = FactLocator.ResolveGlobal<ISolutionGraph>();

        var changed = RedundantInterfaceModule(device)
            ? AdjustRedundant(graph, device)
            : AdjustSingle(graph, device);

        if (changed)
            UpdateDeviceGraphForOtherRules(device);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        IterateDevices(d => d.DeviceTypeId == "ET200_ISP");
        MarkAsDone<InterfaceModuleAccessoriesAutoRule>();

        return true;
    }
}
