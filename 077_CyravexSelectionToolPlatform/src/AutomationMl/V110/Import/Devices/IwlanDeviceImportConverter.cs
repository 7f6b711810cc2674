/*
 * Imports an Iwlan device by taking only the first device item of the device's first element. Its
 * article is created from the item's own article number, and network interfaces and ports are
 * built from the item's interfaces. Further rack items are not imported.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.Helpers;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class IwlanDeviceImportConverter : DeviceImportConverterBase
{
    public IwlanDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// A device without elements gets no rack items.
    /// </summary>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var rack = automationDevice.Elements.FirstOrDefault();

        if (rack == null)
        {
            return;
        }

        var rackElements = rack.Elements.OfType<IDeviceItem>().ToList();
        CreateAndPlugDeviceItems(rackElements, tstDevice);
    }

    /// <summary>
    /// Stops quietly when the list is empty, when the helper finds no article for the item, or when
    /// CreateArticle returns null. SetEquipmentIdentifierFromAccessory runs before that last check,
    /// so it can also receive a null result.
    /// </summary>
    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        var deviceItem = deviceItems.FirstOrDefault();

        if (deviceItem == null)
        {
            return;
        }

        var article = TstStructureHelper.GetDeviceItemArticle(deviceItem);
        if (null == article)
        {
            return;
        }

        var articleResult = CreateArticle(deviceItem, article.Mlfb);

        SetEquipmentIdentifierFromAccessory(device, articleResult);

        if (null == articleResult)
        {
            return;
        }

        var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
        BuildNetworkInterfacesAndPorts(device, communicationInterfaces, articleResult);
    }
}
