using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;
/// <inheritdoc cref="DeviceImportConverterBase" />
internal class UnknownDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UnknownDeviceImportConverter"/> class.
    /// </summary>
    /// <param name="localSolutionGraph">The graph the elements shall be stored in.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory type service.</param>
    /// <param name="deviceFactoryService">The frame and device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public UnknownDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
                                               IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
                                               IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService,
        failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <inheritdoc />
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        //Unknowns have zero racks, so we store the Aml device type for export
        tstDevice.SetProperty("OriginalDeviceType", automationDevice.TypeIdentifier);
    }
}
