/*
 * S7-1200 G2 factory that differs from its base only in DeviceType. The inherited slot check hands
 * this type to the product service.
 */
using Cyravex.Base.SelectionEngine;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.WithRackDeviceFactories;

internal class S71200G2DeviceFactory : S71200BaseDeviceFactory
{
    public S71200G2DeviceFactory(ITstServiceWrapper tstServiceWrapper, ISolutionGraph solutionGraph, bool modifyExistingDevice)
        : base(tstServiceWrapper, solutionGraph, modifyExistingDevice)
    {
    }

    protected override string DeviceType => "S7_1200_G2";
}
