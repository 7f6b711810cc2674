/*
 * Builds devices of type "DalrilinRelais". It keeps the base factory's behaviour for everything
 * except rack setup.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

/// <summary>
/// DALRILIN relay factory whose racks and slots come entirely from its helper.
/// </summary>
internal class DalrilinRelayDeviceFactory : WithRackDeviceFactory
{
    public DalrilinRelayDeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "DalrilinRelais";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        // Only the device and the graph go to the helper. This factory's ProductService is not
        // passed.
        DalrilinRelayHelper.CreateConcreteRacksAndSlots(device, SolutionGraph);
    }
}
