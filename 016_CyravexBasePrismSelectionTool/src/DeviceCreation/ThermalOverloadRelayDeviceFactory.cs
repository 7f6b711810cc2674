/*
 * Device factory that adds nothing to BasicDeviceFactory except the fixed device type
 * "ThermalOverloadRelay"; its constructor forwards every argument unchanged.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

internal class ThermalOverloadRelayDeviceFactory : BasicDeviceFactory
{
    public ThermalOverloadRelayDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService,
        ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(localeAppComponent,accessoryTypeService,productService,solutionGraph,modifyExistingDevice)
    {
    }

    /// <summary>
    /// A constant, so every instance reports the same type regardless of its constructor arguments.
    /// </summary>
    protected override string DeviceType => "ThermalOverloadRelay";
}
