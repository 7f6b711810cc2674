/*
 * Creates ET200_ECOPN devices and leaves the construction of their rack and slots to the ET200 eco
 * family helper.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.eco;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

// Helper names the device family's helper class, not this program's Helper namespace.
using Helper = Cyravex.Business.SelectionTool.Specific.IoSystems.eco.Helper;

internal class Et200EcoPnDeviceFactory(
    ITstServiceWrapper tstServiceWrapper,
    ISolutionGraph solutionGraph,
    bool modifyExistingDevice)
    : WithRackDeviceFactory(tstServiceWrapper, solutionGraph, modifyExistingDevice)
{
    protected override string DeviceType => "ET200_ECOPN";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        // Only the rack layout differs from the base factory; no plug rule is overridden, so slot
        // checks come from the base class.
        Helper.CreateRackAndSlotsForEcoPn(device, SolutionGraph);
    }
}
