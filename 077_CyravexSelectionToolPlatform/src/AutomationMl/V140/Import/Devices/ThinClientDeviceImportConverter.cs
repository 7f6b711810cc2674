/*
 * Converts an imported thin-client device into the tool's device model by reading the device items
 * under the device's first element and recreating each one as a catalogue article. For each item,
 * the read order number is matched against the full product catalogue, and the first match is used
 * to create the article. The item's own sub-items are then attached to that article as
 * accessories, and its communication interfaces are built as network interfaces and ports on the
 * device.
 */
using System.Diagnostics;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

[DebuggerDisplay($"{nameof(DeviceImportConverterBase)} [{nameof(ThinClientDeviceImportConverter)}]")]
internal class ThinClientDeviceImportConverter : DeviceImportConverterBase
{
    public ThinClientDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService,
        IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element of the device is read, and any further elements are ignored; a
        // device with no elements gets nothing added.
        var firstModule = automationDevice.Elements.FirstOrDefault();
        if (firstModule == null)
        {
            return;
        }

        var deviceItems = firstModule.Elements.OfType<IDeviceItem>().ToList();
        CreateAndPlugDeviceItems(deviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        foreach (var deviceItem in deviceItems)
        {
            if (deviceItem is not IDeviceItem)
            {
                continue;
            }

            var readArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == readArticle)
            {
                continue;
            }

            var firstMlfb = SearchFirstPossibleMlfb(readArticle);
            if (null == firstMlfb)
            {
                continue;
            }

            // Only the order number of the catalogue match is passed on; if no article is created,
            // the item's accessories and interfaces are skipped too.
            var createdArticle = CreateArticle(deviceItem, firstMlfb.Mlfb);
            if (null == createdArticle)
            {
                continue;
            }

            var subDeviceItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            CreateAndPlugAccessoryItems(subDeviceItems, createdArticle);
            var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, createdArticle);
        }
    }

    private Article? SearchFirstPossibleMlfb(IArticle article)
    {
        // The order number read from the file is matched against the whole catalogue without
        // edition filtering, so the first match is used whatever edition it belongs to.
        var allMlfbs = ProductService.GetAllMlfb(EditionsFilterMode.None);
        var readMlfbs = article.Mlfb.FilterMlfbs(allMlfbs).ToList();
        return readMlfbs.Any() ? new Article(readMlfbs.First()) : null;
    }

    private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> accessoryItems, Article article)
    {
        // Only direct sub-items are visited, and those without a readable article are skipped.
        foreach (var accessoryItem in accessoryItems)
        {
            var accessoryArticle = TstStructureHelper.GetDeviceItemArticle(accessoryItem);
            if (null == accessoryArticle)
            {
                continue;
            }

            DeviceFactory.AddAccessories(article, accessoryArticle.Mlfb.Yield());
        }
    }
}
