/*
 * Builds "LOGO8" devices by handing all rack and slot creation to
 * Logo8Helper.CreateConcreteRackAndSlots, and otherwise keeps the base factory's placement and
 * plug rules.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Constants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.Controller.LOGO_8;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class Logo8DeviceFactory : WithRackDeviceFactory
{
    public Logo8DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice) :
        base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    #region Overrides of WithRackDeviceFactory
    protected override string DeviceType => "LOGO8";

    protected override void AddRackWithSlotsInternal(Device device)
    {
        Logo8Helper.CreateConcreteRackAndSlots(device, SolutionGraph);
    }
    #endregion
}
