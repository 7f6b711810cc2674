/*
 * Builds SIMATIC CFU devices. It keeps the base factory's behaviour except rack setup, which
 * SimaticCfuHelper performs from the device and solution graph alone.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SimaticCfu;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class SimaticCfuDeviceFactory : WithRackDeviceFactory
{
    public SimaticCfuDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "SIMATIC_CFU";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        SimaticCfuHelper.CreateConcreteRacksAndSlots(device, SolutionGraph);
    }
}
