using System.Linq;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.Aml.Apc.Common.Interface;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
/// The converter needed for importing the iWLAN device.
/// </summary>
internal class IwlanDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IwlanDeviceImportConverter" /> class.
    /// </summary>
    /// <param name="localSolutionGraph">The local solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The fail-safe service.</param>
    /// <param name="accessoryTypeService">The accessory service.</param>
    /// <param name="deviceFactoryService">The device factory.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public IwlanDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Adds the rack with items.
    /// </summary>
    /// <param name="automationDevice">The automation ml device.</param>
    /// <param name="tstDevice">The tst device.</param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is treated as the rack; further elements are ignored.
        var rack = automationDevice.Elements.FirstOrDefault();

        if (rack == null)
        {
            return;
        }

        var deviceItems = rack.Elements.OfType<IDeviceItem>().ToList();

        CreateAndPlugDeviceItems(deviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        // Only the first device item is converted; an empty rack adds no article.
        var deviceItem = deviceItems.FirstOrDefault();

        if (deviceItem == null)
        {
            return;
        }

        var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);

        if (article == null)
        {
            return;
        }

        // The article keeps the order number read from the device item, with no filtering against
        // the catalogue.
        var createdArticle = CreateArticle(deviceItem, article.Mlfb);

        SetEquipmentIdentifierFromAccessory(device, createdArticle);

        if (createdArticle == null)
        {
            return;
        }

        // Interfaces are built only when an article was created, so they always have an article to
        // attach to.
        var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

        BuildNetworkInterfacesAndPorts(device, interfaces, createdArticle);
    }

}
