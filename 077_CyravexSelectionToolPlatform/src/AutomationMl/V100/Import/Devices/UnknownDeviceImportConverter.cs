/*
 * Handles device types that have no specific converter by building no rack or items at all. The
 * only data carried over is the automation device's type identifier, which is stored on the
 * selection-tool device as its OriginalDeviceType property.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V100.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V100.Import.Devices;

internal class UnknownDeviceImportConverter : DeviceImportConverterBase
{
    public UnknownDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        ((GraphElement)tstDevice).SetProperty("OriginalDeviceType", automationDevice.TypeIdentifier, true);
    }
}
