/*
 * Imports one AutomationML device that carries a single module. The first device item of the first
 * element becomes one article, its Mlfb replaced by the first product Mlfb that
 * TstStructureHelper.FilterMlfbs matches. That article then gets the item's network interfaces.
 * Each step returns quietly when an element, item, article or match is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class IdentImportConverter : DeviceImportConverterBase
{
    public IdentImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
        IAutomationProject automationProject, string deviceTypeId) :
        base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        var rackItems = automationDevice.Elements.FirstOrDefault();

        if (rackItems == null)
        {
            return;
        }

        var deviceItems = rackItems.Elements.OfType<IDeviceItem>().ToList();
        CreateAndPlugDeviceItems(deviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        // Only the first device item is imported; any later items are ignored.
        var itemWithModule = deviceItems.FirstOrDefault();

        if (null == itemWithModule)
        {  // not searching in subdevices, because we have no devices with sub devices in practice
            return;
        }

        var itemArticle = TstStructureHelper.GetDeviceItemArticle(itemWithModule);
        if (null == itemArticle)
        {
            return;
        }

        var itemMlfb = SearchFirstPossibleMlfb(itemArticle);

        if (null == itemMlfb)
        {
            return;
        }

        // This overload takes no rack, and a null result ends the import before any interfaces are
        // built.
        var article = CreateArticle(itemWithModule, itemMlfb.Mlfb);
        if (null == article)
        {
            return;
        }
        var comIfs = TstStructureHelper.GetDeviceItemInterfaces(itemWithModule);
        BuildNetworkInterfacesAndPorts(device, comIfs, article);
    }

    /// <summary>
    /// Matches the item's Mlfb against all product Mlfbs, with no edition filter, and wraps the
    /// first match in a new Article; returns null when nothing matches.
    /// </summary>
    private Article SearchFirstPossibleMlfb(IArticle article)
    {
        var mlfbs = ProductService.GetAllMlfb(EditionsFilterMode.None);
        var filteredMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, mlfbs).ToList();
        return filteredMlfbs.Any() ? new Article(filteredMlfbs.First()) : null;
    }
}
