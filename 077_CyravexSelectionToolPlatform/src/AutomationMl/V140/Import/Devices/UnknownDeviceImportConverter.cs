/*
 * Handles devices that have no specific conversion: no rack or modules are built, and the source
 * device's type identifier is kept as a property on the created device.
 */
using System.Diagnostics;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

[DebuggerDisplay($"{nameof(DeviceImportConverterBase)} [{nameof(UnknownDeviceImportConverter)}]")]
internal class UnknownDeviceImportConverter : DeviceImportConverterBase
{
    public UnknownDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Save the original device type identifier to maintain it.
        tstDevice.SetProperty("OriginalDeviceType", automationDevice.TypeIdentifier, true);
    }
}
