/*
 * Builds Sidoor devices. The default rack and slots come from the Sidoor Helper with the product
 * service. CircuitBreaker articles are refused on top of the base checks. A module fits a slot
 * only if the slot is empty and the product service allows it for "Sidoor".
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.DriveTechnology.Sidoor;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.DriveTechnology.Sidoor.Helper;

internal class SidoorDeviceFactory : WithRackDeviceFactory
{
    public SidoorDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "Sidoor";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Helper.CreateDefaultRackAndSlots(device, SolutionGraph, ProductService);
    }

    /// <summary>
    /// The base check runs first, so the group lookup happens only for articles the base already
    /// accepts.
    /// </summary>
    public override bool CanAddArticle(string articleMlfb)
        => base.CanAddArticle(articleMlfb) && !IsCircuitBreaker(articleMlfb);
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
        => !slot.HasModule(SolutionGraph) && ProductService.AllowToSelectSlot(slot, module.Mlfb, true, "Sidoor", SolutionGraph);

    private bool IsCircuitBreaker(string articleMlfb)
    {
        return ProductService.IsMemberOfArticleGroup(articleMlfb, "CircuitBreaker");
    }
}
