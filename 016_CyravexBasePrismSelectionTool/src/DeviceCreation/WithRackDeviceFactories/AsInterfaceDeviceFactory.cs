using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.AsInterface;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

/// <summary>
/// AsInterface device factory.
/// </summary>
/// <param name="tstServiceWrapper"></param>
/// <param name="solutionGraph"></param>
/// <param name="modifyExistingDevice">If TRUE, a redundant module gets added to an already existing device. Otherwise, a new device gets created.</param>
internal class AsInterfaceDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
    : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType => "AsInterface";

    protected override void AddNetworkInterfaces(Article article)
    {
        // Base interfaces are added first so the existence check below also sees them.
        base.AddNetworkInterfaces(article);

        // Only modules get an AS-i slave interface, and only when none of that network type exists
        // yet, so repeated calls never add a second one.
        if (article is not Module { } module || module.GetNetworkInterfaces(SolutionGraph).Any(nI => "AsInterface" == nI.NetworkType))
        {
            return;
        }

        // The flag marks the interface as generated rather than user-created.
        AsInterfaceHelper.CreateSlaveNetworkInterface(SolutionGraph, module).SetProperty("CreatedByAutoRule", true);
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        AsInterfaceHelper.CreateRackAndSlots(SolutionGraph, device);
    }

    /// <summary>
    /// Only slot occupancy is checked; any module type passes as long as the slot is free.
    /// </summary>
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        // AS-i Modules can only be plugged into AS-i Master slots. Since we create the device in question and
        // there is only one AS-i slot, a further check shouldn't be necessary
        return IsSlotFree(slot);
    }
}
