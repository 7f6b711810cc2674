using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Aml.Apc.Common.Interface;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
/// The converter needed for importing an key panel.
/// </summary>
/// <seealso cref="Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices.DeviceImportConverterBase" />
internal class KeyPanelImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="KeyPanelImportConverter"/> class.
    /// </summary>
    /// <param name="localSolutionGraph">The local solution graph.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The fail-safe service.</param>
    /// <param name="accessoryTypeService">The accessory service.</param>
    /// <param name="deviceFactoryService">The device factory.</param>
    /// <param name="automationProject">The automation project.</param>
    public KeyPanelImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService, IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject) : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, "KeyPanel")
    {
    }

    /// <summary>
    /// Adds the rack with items.
    /// </summary>
    /// <param name="automationDevice">The automation ml device.</param>
    /// <param name="tstDevice">The TST device.</param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is treated as the rack; a device without elements gets no
        // articles.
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
        // Only the first device item is converted; any others in the rack are skipped.
        var deviceItem = deviceItems.FirstOrDefault();

        if (deviceItem == null)
        {
            return;
        }

        var articles = TstStructureHelper.GetDeviceItemArticle(deviceItem);

        if (articles == null)
        {
            return;
        }
        // The imported order number is matched against the active catalogue, because the panel may
        // carry a number that cannot be ordered as it stands.
        var firstPossibleArticle = SearchFirstPossibleMlfb(articles);

        if (firstPossibleArticle == null)
        {
            return;
        }

        // The created article uses the catalogue number, not the imported one.
        var createdArticle = CreateArticle(deviceItem, firstPossibleArticle.Mlfb);

        if (createdArticle == null)
        {
            return;
        }

        var interfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

        BuildNetworkInterfacesAndPorts(device, interfaces, createdArticle);
    }

    private Article SearchFirstPossibleMlfb(IArticle article)
    {
        // Only active editions count, so an order number found only in inactive editions yields no
        // article.
        var viableArticle = ProductService.GetAllMlfb(EditionsFilterMode.Use);
        var allowedArticles = TstStructureHelper.FilterMlfbs(article.Mlfb, viableArticle).ToList();

        // The first match in catalogue order is used when several numbers fit; with no match, the
        // key panel gets no article and no interfaces.
        if (allowedArticles.Any())
        {
            return new Article(allowedArticles.First());
        }

        return null;
    }
}
