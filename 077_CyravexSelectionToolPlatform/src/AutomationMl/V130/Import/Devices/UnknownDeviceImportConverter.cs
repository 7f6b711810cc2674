using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V130.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V130.Helpers;

// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.Platform.AutomationMl.V130.Import.Devices
{
    /// <summary>
    /// This converter is used if the ElementId or Mlfb to the Cyravex.Business.Database.SelectionTool.Device is unknown.
    /// The converter itself takes the responsibility to make at least the device with its (possible) known properties available in the tst.
    /// </summary>
    internal class UnknownDeviceImportConverter : DeviceImportConverterBase
    {
        /// <summary>
        /// UnknownDeviceImportConverter
        /// </summary>
        /// <param name="localSolutionGraph"></param>
        /// <param name="productService"></param>
        /// <param name="failsafeService"></param>
        /// <param name="accessoryTypeService"></param>
        /// <param name="deviceFactoryService">The DeviceFactoryService is needed for DeviceCreation via ElementId (Cx8x)</param>
        /// <param name="automationProject"></param>
        /// <param name="deviceTypeId"></param>
        public UnknownDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
        {
        }

        /// <inheritdoc/>
        protected override void AddRackWithItems(IDevice automationDevice, Cyravex.Business.SelectionTool.Model.Device tstDevice)
        {
            // No racks or modules are built; only the original type identifier is kept on the
            // device under "OriginalDeviceType", so the device stays identifiable in the
            // configuration.
            tstDevice.SetProperty("OriginalDeviceType", automationDevice.TypeIdentifier);
        }
    }
}
