/*
 * Device factory that takes all of its creation behaviour from BasicDeviceFactory and only
 * supplies the fixed device type "SizerDriveSystem".
 */
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Locale;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation;

/// <summary>
/// Creates devices of type 'SizerDriveSystem'.
/// </summary>
internal class SizerDriveSystemDeviceFactory : BasicDeviceFactory
{
    /// <inheritdoc />
    public SizerDriveSystemDeviceFactory(ILocaleAppComponent localeAppComponent, IAccessoryTypeService accessoryTypeService, IProductService productService, ISolutionGraph solutionGraph, bool modifyExistingDevice)
     : base(localeAppComponent, accessoryTypeService, productService, solutionGraph, modifyExistingDevice)
    {
    }

    /// <summary>
    /// The value is a constant, so every instance reports this type whatever constructor arguments
    /// it received.
    /// </summary>
    protected override string DeviceType => "SizerDriveSystem";
}
