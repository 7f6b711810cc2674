/*
 * Builds devices whose type string is supplied by the caller. Each article added through
 * AddArticleWithAccessories gets a new rack holding exactly one empty slot, and the module is then
 * plugged into that slot. Network interfaces and accessories are attached afterwards.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific;
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal sealed class ExternalConfiguratorDeviceFactory : WithRackDeviceFactory
{
    public ExternalConfiguratorDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, string deviceType, bool modifyExistingDevice) :
        base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
        DeviceType = deviceType;
    }

    #region Overrides of WithRackDeviceFactory
    protected override string DeviceType { get; }

    /// <summary>
    /// The rack is marked IsOrder false and added to the device at index 0. Its single slot sits at
    /// index 0 of the rack.
    /// </summary>
    private Slot AddRackWithSingleEmptySlot()
    {
        var rack = new Rack("Rack")
        {
            IsOrder = false
        };
        var slot = new Slot { Name = "Slot" };
        Device.Add(rack, SolutionGraph, 0);
        rack.Add(slot, 0, SolutionGraph);
        return slot;
    }

    /// <summary>
    /// Creates a fresh rack on every call instead of searching for a free slot, so each article
    /// ends up in its own rack.
    /// </summary>
    public override Article AddArticleWithAccessories(string mlfb, IEnumerable<string> accessoryMlfbs)
    {
        Slot slot = AddRackWithSingleEmptySlot();
        var module = SolutionGraph.CreateModule(Device, mlfb);
        slot.Plug(module, SolutionGraph);
        AddNetworkInterfaces(module);
        AddAccessories(module, accessoryMlfbs);
        return module;
    }

    protected override void AddRackWithSlotsInternal(Device device)
    {
        AddRackWithSingleEmptySlot();
    }

    /// <summary>
    /// Only empty slots qualify. The product service is then asked with this factory's
    /// caller-supplied device type.
    /// </summary>
    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        return slot.IsEmpty() && ProductService.AllowToSelectSlot(slot, module.Mlfb, true, DeviceType, SolutionGraph);
    }
    #endregion
}
