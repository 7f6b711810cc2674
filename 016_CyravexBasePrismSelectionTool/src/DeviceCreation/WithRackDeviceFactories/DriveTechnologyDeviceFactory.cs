/*
 * Creates drive technology devices of a caller-given type, each with one rack named "Rack" that
 * holds a single slot. Plug checks are left to the product service's slot rule. A newly added
 * article replaces the module already in the slot, so a device carries one module at a time.
 */
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal sealed class DriveTechnologyDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    string deviceType,
    bool modifyExistingDevice) : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType { get; } = deviceType;

    protected override void AddRackWithSlotsInternal(Device device)
    {
        var rack = new Rack("Rack");
        var slot = new Slot { Name = "Slot" };

        device.Add(rack, SolutionGraph);
        rack.Add(slot, 0, SolutionGraph);
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        return ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph);
    }

    protected override void AddArticleInSlotOrDevice(Slot slot, Article article, Device device)
    {
        if (null != slot && !slot.IsEmpty())
        {
            // An occupied slot is emptied first, so the new article takes the existing module's
            // place instead of sitting beside it.
            var existingModule = slot.GetArticlesAll(SolutionGraph).OfType<Module>().First();
            SolutionGraph.Remove(existingModule);
        }

        base.AddArticleInSlotOrDevice(slot, article, device);
    }
}
