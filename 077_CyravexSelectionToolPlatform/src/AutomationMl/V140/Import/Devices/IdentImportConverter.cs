/*
 * Imports an Ident device by taking the first element of the automation device as its slot and
 * converting only the first device item in it. That item's article number is matched against all
 * product numbers available under the edition filter, and the first number that
 * TstStructureHelper.FilterMlfbs keeps becomes the article created for the item. The item's
 * communication interfaces are then built as network interfaces and ports on the device. A missing
 * slot, item, article or match ends the import without creating anything.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.V140.Interface;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Business.Model;
using Cyravex.SelectionTool.Platform.AutomationMl.V140.Helpers;

#endregion

namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Import.Devices;

/// <summary>
///     Import converter for device Ident.
/// </summary>
internal class IdentImportConverter : DeviceImportConverterBase
{
    #region Constructors

    public IdentImportConverter(
        ISolutionGraph localSolutionGraph,
        IProductService productService,
        IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService,
        IDeviceFactoryService deviceFactoryService,
        Aml.Apc.Common.Interface.IAutomationProject automationProject,
        string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService,
            automationProject, deviceTypeId)
    {
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is read; any further elements are ignored.
        var slot = automationDevice.Elements.FirstOrDefault();

        if (slot is null)
        {
            return;
        }

        var deviceItems = slot.Elements.OfType<IDeviceItem>().ToList();
        CreateAndPlugDeviceItems(deviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        // Only the first device item is converted, so any later items in the slot produce no
        // articles.
        var deviceItem = deviceItems.FirstOrDefault();
                
        if (deviceItem is null)
        {
            return;
        }
        
        var deviceItemArticle = deviceItem.GetDeviceItemArticle();

        if (null == deviceItemArticle)
        {
            return;
        }

        var mlfbArticle = SearchFirstPossibleMlfb(deviceItemArticle);
        if (null == mlfbArticle)
        {
            return;
        }

        // A null article stops here, so interfaces are only built when an article exists to hold
        // them.
        var article = CreateArticle(deviceItem, mlfbArticle.Mlfb);

        if (article == null)
        {
            return;
        }

        var interfaces = deviceItem.GetDeviceItemInterfaces();
        BuildNetworkInterfacesAndPorts(device, interfaces, article);
    }

    private Article? SearchFirstPossibleMlfb(IArticle article)
    {
        var allArticles = ProductService.GetAllMlfb(EditionsFilterMode.Use);
        // The first entry in the order FilterMlfbs returns wins; an empty result yields null.
        var possibleMlfb = TstStructureHelper.FilterMlfbs(article.Mlfb, allArticles).ToList();

        if (possibleMlfb.Any())
        {
            return new Article(possibleMlfb.First());
        }

        return null;
    }

    #endregion
}
