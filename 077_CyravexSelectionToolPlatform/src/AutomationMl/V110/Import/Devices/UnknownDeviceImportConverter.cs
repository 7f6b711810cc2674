using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

/// <summary>
/// Nicht existente Device Import Converter
/// namentlich SKG/F Schalter bzw. QGL-PN/V1 Gateway Splitter
/// auch ET200 SP AI TF adapter module, for this AML item no dedicated import converter is needed
/// </summary>
internal class UnknownDeviceImportConverter: DeviceImportConverterBase
{
    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="localSolutionGraph"><inheritdoc/> </param>
    /// <param name="productService"><inheritdoc/></param>
    /// <param name="failsafeService"><inheritdoc/></param>
    /// <param name="accessoryTypeService"><inheritdoc/></param>
    /// <param name="deviceFactoryService"><inheritdoc/></param>
    /// <param name="automationProject"><inheritdoc/></param>
    /// <param name="deviceTypeId"><inheritdoc/></param>
    public UnknownDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph,
        productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the exported type identifier is kept; no racks or items are built for these
        // devices.
        tstDevice.SetProperty("OriginalDeviceType", automationDevice.TypeIdentifier, true);
    }
}
