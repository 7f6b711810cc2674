using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Isp;

using ArticleGroupNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper;

internal class Et200IspDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice)
    : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType => "ET200_ISP";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        // A single rack is created with no explicit slot list here.
        Helper.CreateRack(device, SolutionGraph, "6ES7390-1AE80-0AA0", 0);
    }

    /// <summary>
    /// An ET200iSP slot can only have one module. Only devices and racks can have multiple modules.
    ///
    /// Check whether slot is free. For ET200iSP, an already plugged EX-i module may block the
    /// succeeding slot if the slot count is reached.
    /// Get the preceding slot. If it's null or doesn't have a module, check if our module newModule is allowed to be
    /// plugged into it (i.e. it's not an Ex-i module).
    /// </summary>
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        // Occupancy is checked directly through HasModule rather than IsSlotFree.
        if (slot.HasModule(SolutionGraph))
        {
            return false;
        }

        if (!ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "ET200_ISP", SolutionGraph))
        {
            return false;
        }

        // Same neighbour rule as ET200AL: an empty preceding slot forbids interface modules and
        // skips the catalog filter for all others.
        if (slot.SlotPositionInRack > 0)
        {
            var precedingSlot = SolutionGraph.GetParent<Rack>(slot)
                .GetSlots(SolutionGraph)
                .FirstOrDefault(s => s.SlotPositionInRack == slot.SlotPositionInRack - 1);

            if (null != precedingSlot && !precedingSlot.HasModule(SolutionGraph))
            {
                return !ProductService.IsMemberOfArticleGroup(module.Mlfb, ArticleGroupNames.Interfacemodule);
            }
        }

        // Reached only when the slot is at position 0 or the preceding slot is occupied or
        // missing.
        var catalogFilterWrapper = new CatalogFilterWrapper(ProductService, SolutionGraph, device);
        return catalogFilterWrapper.CanPlugInto(slot, module);
    }
}
