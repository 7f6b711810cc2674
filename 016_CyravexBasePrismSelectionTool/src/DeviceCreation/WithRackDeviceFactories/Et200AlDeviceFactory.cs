using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Al;

using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.Al.Helper;

internal class Et200AlDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice)
    : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType => "ET200_AL";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Helper.CreateConcreteRacksAndSlots(device, SolutionGraph);
    }

    /// <summary>
    /// Check whether slot is free. For ET200AL Ex-i modules, the preceding slot has to be free as well.
    ///
    /// Get the preceding slot. If it's null or doesn't have a module, check if our module newModule is allowed to be
    /// plugged into it (i.e. it's not an Ex-i module).
    /// </summary>
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        // Checks run cheapest first: occupancy, then the catalog slot rule, then the neighbour
        // rule, then the catalog filter.
        if (!IsSlotFree(slot))
        {
            return false;
        }

        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_AL", SolutionGraph))
        {
            return false;
        }

        // Slot 0 has no predecessor. For later slots, an empty preceding slot forbids interface
        // modules, and the result for every other module is true without the catalog filter.
        if (slot.SlotPositionInRack > 0)
        {
            // GetParent is assumed to return the rack; a slot without a rack would throw here.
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
}
