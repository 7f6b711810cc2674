/*
 * Imports an IWLAN AutomationML device by overriding how its rack is filled. Only the first device
 * item under the device's first element is used: its article MLFB becomes a selection-tool
 * article, and its communication interfaces are built as network interfaces and ports on that
 * article.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;

internal class IwlanDeviceImportConverter : DeviceImportConverterBase
{
    public IwlanDeviceImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject,
        string deviceTypeId)
        : base(
            localSolutionGraph,
            productService,
            failsafeService,
            accessoryTypeService,
            deviceFactoryService,
            automationProject,
            deviceTypeId)
    {
    }

    /// <summary>
    /// An AML device with no elements, or whose first element has no device items, gets no rack
    /// items.
    /// </summary>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var deviceItem = automationDevice.Elements.FirstOrDefault();

        if (deviceItem == null)
        {
            return;
        }

        var deviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
        CreateAndPlugDeviceItems(deviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        var possibleDeviceItem = deviceItems.FirstOrDefault();
        if (possibleDeviceItem == null)
        {
            return;
        }

        // A device item without an article stops the import of items at this point.
        var article = possibleDeviceItem.GetDeviceItemArticle();
        if (null == article)
        {
            return;
        }

        var tstArticle = CreateArticle(possibleDeviceItem, article.Mlfb);
        SetEquipmentIdentifierFromAccessory(device, tstArticle);
        if (null == tstArticle)
        {
            return;
        }

        // Interfaces are built only after an article exists, because they are attached to that
        // article.
        var deviceItemInterfaces = possibleDeviceItem.GetDeviceItemInterfaces();
        BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, tstArticle);
    }
}
