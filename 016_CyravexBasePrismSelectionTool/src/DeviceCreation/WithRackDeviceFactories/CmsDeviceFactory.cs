/*
 * Creates devices of the CMS family, with the device type supplied by the caller. The rack comes
 * from the S7-1200 helper and its slots come from the product catalog. No plug rule is applied, so
 * any module may go into any slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.Controller.S71200;
using Rack = Cyravex.Business.SelectionTool.Model.Rack;
using Slot = Cyravex.Business.SelectionTool.Model.Slot;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

using Business.SelectionTool.Model.Extensions;

/// <summary>
/// DeviceFactory for the CMS device family.
/// </summary>
/// <param name="tstServiceWrapper"></param>
/// <param name="solutionGraph"></param>
/// <param name="modifyExistingDevice">If TRUE, a redundant module gets added to an already existing device. Otherwise, a new device gets created.</param>
/// <param name="deviceTypeId"></param>
internal class CmsDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice,
    string deviceTypeId) : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    /// <summary>
    /// Set once from the constructor argument; it drives both the catalog slot lookup and the
    /// CMS1000/CMS2000 exception in CreateSlots.
    /// </summary>
    protected override string DeviceType { get; } = deviceTypeId;

    protected override void AddRackWithSlotsInternal(Device device)
    {
        var rack = S71200Helper.CreateRack(SolutionGraph, device);
        CreateSlots(SolutionGraph, rack);
    }

    protected override bool CanPlugInto(Device device, Slot slot, Module module)
    {
        return true;
    }

    /// <summary>
    /// Fills the rack with catalog slots in SlotPositionInRack order. It adds a single slot of
    /// empty slot type instead when the rack's MLFB is "Rack", when the type is CMS1000 or CMS2000,
    /// or when the catalog yields no slot types. Every rack therefore ends up with at least one
    /// slot.
    /// </summary>
    private void CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        var hasSlots = false;

        if (rack.Mlfb != "Rack")
        {
            if (!new List<string>{"CMS1000", "CMS2000"}.Contains(DeviceType))
            {
                foreach (var slotType in
                         ProductService.GetSlotTypes(rack.Mlfb, DeviceType, rack.RackType)
                             .OrderBy(item => item.SlotPositionInRack))
                {
                    var slot = SolutionFactory.CreateSlot(slotType);
                    rack.Add(slot, solutionGraph);
                    hasSlots = true;
                }
            }
        }

        if (hasSlots)
        {
            return;
        }

        var tmpSlot = SolutionFactory.CreateSlot("");
        rack.Add(tmpSlot, solutionGraph);
    }
}
