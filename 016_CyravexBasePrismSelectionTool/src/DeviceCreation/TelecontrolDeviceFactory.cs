/*
 * Device factory whose only behaviour of its own is reporting the device type "TelecontrolDevice";
 * all construction arguments go straight to BasicDeviceFactory.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

internal class TelecontrolDeviceFactory : BasicDeviceFactory
{
    public TelecontrolDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice) : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
    {
    }

    /// <summary>
    /// A constant, so every instance of this factory reports the same type.
    /// </summary>
    protected override string DeviceType => "TelecontrolDevice";
}
