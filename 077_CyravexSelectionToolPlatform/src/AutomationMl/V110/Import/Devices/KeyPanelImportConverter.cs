/*
 * Imports a key panel device under the fixed device type "KeyPanel". Only the first device item of
 * the device's first element is imported. Its article number is matched against the product
 * catalogue, and the first catalogue number that passes the helper's filter is used to create the
 * article. Network interfaces and ports are then built from the item's interfaces.
 */
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V110.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V110.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V110.Import.Devices;

internal class KeyPanelImportConverter : DeviceImportConverterBase
{
    public KeyPanelImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject) : base(localSolutionGraph, productService,
        failsafeService, accessoryTypeService, deviceFactoryService, automationProject, "KeyPanel")
    {
    }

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
    /// Each missing piece ends the import quietly: no item, no article for it, no catalogue match,
    /// or no created article.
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

        var firstPossibleArticle = SearchFirstPossibleMlfb(article);
        if (null == firstPossibleArticle)
        {
            return;
        }

        var articleResult = CreateArticle(deviceItem, firstPossibleArticle.Mlfb);

        if (null == articleResult)
        {
            return;
        }

        var communicationInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);
        BuildNetworkInterfacesAndPorts(device, communicationInterfaces, articleResult);
    }

    /// <summary>
    /// Reads every catalogue article number with editions filtering set to Use and keeps those the
    /// helper accepts for the source number. The first of these in enumeration order is wrapped in
    /// a new Article; returns null when none pass.
    /// </summary>
    private Article? SearchFirstPossibleMlfb(Cyravex.Business.Model.IArticle article)
    {
        var mlfbs = ProductService.GetAllMlfb(Cyravex.Business.EditionsFilterMode.Use);
        var filteredMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, mlfbs).ToList();

        if (filteredMlfbs.Any())
        {
            return  new Article(filteredMlfbs.First());
        }

        return null;
    }
}
