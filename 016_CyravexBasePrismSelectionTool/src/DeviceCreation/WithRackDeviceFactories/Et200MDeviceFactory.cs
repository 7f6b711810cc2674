/*
 * Creates ET200_M devices and keeps their rack in line with the chosen interface module. Adding an
 * interface module first trims the rack: for PROFINET the surplus slots at the end are removed,
 * for PROFIBUS the slots are also renamed, and any other network type raises
 * DeviceFactoryException. A redundant bundle sets the device's RedundantInterfacemodule flag once.
 * Plug checks combine slot occupancy, the product service's slot rule, an ordering rule for
 * interface modules and the catalog filter.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.M;

using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using ArticlePropertyNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;
using PropertyNames = Cyravex.Business.SelectionTool.Model.DeviceProperties.Keys;
using FrequentDataNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.NetworkInterfaceType;
namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.M.Helper;

internal class Et200MDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice)
    : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType => "ET200_M";

    public override Article AddArticle(Rack rack, string slotName, string mlfb)
    {
        FactoryHasDevice();

        if (ProductService.IsMemberOfArticleGroup(mlfb, ArticleGroupNames.Interfacemodule))
        {
            RenameAndRemoveUnnecessarySlots(ProductService, SolutionGraph, mlfb);

            if (ProductService.IsMemberOfArticleGroup(mlfb, ArticleGroupNames.RedundantBundle)
                && Device.GetProperty(PropertyNames.RedundantInterfacemodule) as string != bool.TrueString)
            {
                // When only an existing device is being modified and it is not yet flagged as
                // redundant, the article is not added and null is returned; the slots have already
                // been trimmed by then.
                if (ModifyExistingDevice)
                {
                    return null;
                }

                // Stored as bool.TrueString to match the string comparison above, so a later
                // redundant bundle skips this branch.
                Device.SetProperty(PropertyNames.RedundantInterfacemodule, bool.TrueString);
            }
        }

        return base.AddArticle(rack, slotName, mlfb);
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Helper.CreateRackAndSlots(device, SolutionGraph);
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        if (slot.HasModule(SolutionGraph))
        {
            return false;
        }

        // DeviceCreationService doesn't check CheckEt200mSlotPlugInRule, so we need to do it here
        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_M", SolutionGraph))
        {
            return false;
        }

        // There can be at most one interface module. Other modules can be added only after the interface module is plugged in
        if (slot.SlotPositionInRack > 1)
        {
            // Positions 0 and 1 skip this check. From position 2 on, an empty preceding slot
            // admits only non-interface modules; for example, position 3 with an empty position 2
            // rejects an interface module.
            var precedingSlot = SolutionGraph.GetParent<Rack>(slot)
                .GetSlots(SolutionGraph)
                .FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);

            if (null != precedingSlot && !precedingSlot.HasModule(SolutionGraph))
            {
                return !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.Interfacemodule);
            }
        }

        var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
        return catalogFilterWrapper.CanPlugInto(slot, module);
    }

    /// <summary>
    /// Reads the last slot's name as a number and removes that many minus maxModulesCount entries
    /// from the end of the list. For example, twelve slots with last name "11" and a maximum of 8
    /// remove indices 11, 10 and 9. A name that does not parse gives 0, so nothing is removed.
    /// </summary>
    private static void RemoveUnnecessarySlotsForProfinetIm(
        ISolutionGraph solutionGraph,
        Rack rack,
        IList<Slot> slotNames,
        int maxModulesCount)
    {
        int.TryParse(slotNames.Last().Name, out var lastSlotNameInt);
        var slotsToBeRemovedCount = lastSlotNameInt - maxModulesCount;
        for (var i = 0; i < slotsToBeRemovedCount; i++)
        {
            rack.RemoveSlot(slotNames.IndexOf(slotNames.Last()) - i, solutionGraph);
        }
    }

    /// <summary>
    /// When an interface module is selected, the slots exceeding its maximum module count have to be removed.
    /// </summary>
    private void RenameAndRemoveUnnecessarySlots(IProductService productService, ISolutionGraph graph, string mlfb)
    {
        var networkType =
            productService.GetArticlePropertyValue(mlfb, ArticlePropertyNames.NetworkInterfaceType);
        var maxModulesCount = productService.GetArticlePropertyValue(mlfb, ArticlePropertyNames.MaxModuleCount);

        // The slot list is a snapshot, so the removal indices are computed from its original
        // length rather than from the shrinking rack.
        var rack = Device.GetArticlesUnplugged<Rack>(graph).FirstOrDefault();
        var slotNames = rack.GetSlots(graph).ToList();

        switch (networkType.AsString())
        {
            case FrequentDataNames.Profinet:
                RemoveUnnecessarySlotsForProfinetIm(graph, rack, slotNames, maxModulesCount.AsInt());
                break;
            case FrequentDataNames.Profibus:
                RenameAndRemoveUnnecessarySlotsForProfibusIm(graph, rack, slotNames, maxModulesCount.AsInt());
                break;
            default:
                throw new DeviceFactoryException("NetworkType is not supported.");
        }
    }

    /// <summary>
    /// In case of Profibus the slots get renamed and the last slots exceeding MaxModuleCount get removed.
    /// The remaining slot names look like:
    /// 2 4 5 6 ...
    /// </summary>
    private static void RenameAndRemoveUnnecessarySlotsForProfibusIm(
        ISolutionGraph solutionGraph,
        Rack rack,
        IList<Slot> slotNames,
        int maxModulesCount)
    {
        // Two slots are kept beyond maxModulesCount; for example, 12 slots and a maximum of 8
        // remove 2 from the end, and a result of zero or less removes none.
        var slotsToBeRemovedCount = slotNames.Count - 2 - maxModulesCount;

        var firstSlot = slotNames.FirstOrDefault(slot => slot.Name == "0");
        if (null != firstSlot)
        {
            firstSlot.Name = "2";
        }

        var secondSlot = slotNames.FirstOrDefault(slot => slot.Name == "1");
        if (null != secondSlot)
        {
            secondSlot.Name = "4";
        }

        // Only slots past position 2 are renumbered, from 5 upward in list order; this loop leaves
        // the slot at position 2 untouched.
        var restOfSlots = slotNames.Where(slot => slot.SlotPositionInRack > 2);
        var i = 5;
        foreach (var slot in restOfSlots)
        {
            slot.Name = i.ToString();
            ++i;
        }

        for (var j = 0; j < slotsToBeRemovedCount; j++)
        {
            rack.RemoveSlot(slotNames.IndexOf(slotNames.Last()) - j, solutionGraph);
        }
    }
}
