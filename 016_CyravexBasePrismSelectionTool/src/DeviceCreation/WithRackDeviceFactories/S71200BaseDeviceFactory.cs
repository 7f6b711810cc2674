/*
 * Shared base for the S7-1200 factories. It builds one rack through S71200Helper and fills it with
 * slots chosen for the device's type id. A module may go into a slot only if that slot is empty
 * and the product service approves it for the subclass's DeviceType.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Business.SelectionTool.Specific.Controller.S71200;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal abstract class S71200BaseDeviceFactory : WithRackDeviceFactory
{
    protected S71200BaseDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        var rack = S71200Helper.CreateRack(SolutionGraph, device);

        // The returned slots are discarded; only the helper's work on the graph is kept.
        _ = S71200Helper.CreateSlots(ProductService, SolutionGraph, rack, device.DeviceTypeId);
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
        => !slot.HasModule(SolutionGraph) && ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph);
}
