/*
 * Builds S7-1500 drive controllers, with rack and slots from S71500DriveControllerHelper. A module
 * fits a slot only if the slot is empty and the product service allows it for this DeviceType.
 * Each article added through AddArticle then gets its default accessories.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500DriveController;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class S71500DriveControllerDeviceFactory : SafeKinematicsWithRackDeviceFactory
{
    public S71500DriveControllerDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "S7_1500_Drive_Controller";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        S71500DriveControllerHelper.CreateRackAndSlots(device, SolutionGraph, ProductService);
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
        => !slot.HasModule(SolutionGraph) && ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph);

    public override Article AddArticle(string mlfb)
    {
        var addedArticle = base.AddArticle(mlfb);

        // Runs after the base add, so it receives the article the base call returned.
        AddDefaultAccessories(addedArticle);

        return addedArticle;
    }
}
