/*
 * Imports a key panel AutomationML device using the fixed device type id "KeyPanel". As with other
 * single-item devices, only the first device item under the first element is used. Its article
 * number is first matched against every MLFB the product service knows, with no edition filter,
 * and the first match becomes the article. Interfaces are then built as network interfaces and
 * ports on it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;

internal class KeyPanelImportConverter : DeviceImportConverterBase
{
    public KeyPanelImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject)
        : base(
            localSolutionGraph,
            productService,
            failsafeService,
            accessoryTypeService,
            deviceFactoryService,
            automationProject,
            "KeyPanel")
    {
    }

    /// <summary>
    /// An AML device with no elements, or whose first element has no device items, leaves the key
    /// panel without rack items.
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

        var article = possibleDeviceItem.GetDeviceItemArticle();
        if (null == article)
        {
            return;
        }

        // The MLFB from the AML file is not used directly; it is replaced by the first catalogue
        // MLFB that FilterMlfbs accepts for it.
        var correctArticle = SearchFirstPossibleMlfb(article);
        if (null == correctArticle)
        {
            return;
        }

        // Nothing is created when no catalogue MLFB matches or CreateArticle returns null.
        var tstArticle = CreateArticle(possibleDeviceItem, correctArticle.Mlfb);
        if (null == tstArticle)
        {
            return;
        }

        var deviceItemInterfaces = possibleDeviceItem.GetDeviceItemInterfaces();
        BuildNetworkInterfacesAndPorts(device, deviceItemInterfaces, tstArticle);
    }

    /// <summary>
    /// Returns null when FilterMlfbs yields nothing. Otherwise the first entry in catalogue order
    /// wins, with no further ranking among several matches.
    /// </summary>
    private Article SearchFirstPossibleMlfb(IArticle article)
    {
        var availableMlfbs = ProductService.GetAllMlfb(EditionsFilterMode.None);
        var possibleMlfbs = article.Mlfb.FilterMlfbs(availableMlfbs).ToList();
        if (possibleMlfbs.Any())
        {
            return new Article(possibleMlfbs.First());
        }

        return null;
    }
}
