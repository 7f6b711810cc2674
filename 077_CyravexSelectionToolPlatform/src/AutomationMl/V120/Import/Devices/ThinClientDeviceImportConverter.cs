/*
 * Imports a device whose items all sit under its first top-level element, with no racks or slots
 * involved. Each item's article number is looked up among all catalogue numbers by
 * TstStructureHelper.FilterMlfbs, and the first candidate is used to create the article. Accessory
 * children are then attached through the device factory, and network interfaces and ports are
 * built from the item's communication interfaces. An item is skipped when it is null or when any
 * of its lookups or its creation returns null.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Apc.V120.Interface;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.SelectionTool.Platform.AutomationMl.V120.Helpers;

namespace Cyravex.SelectionTool.Platform.AutomationMl.V120.Import.Devices;
/// <inheritdoc cref="DeviceImportConverterBase" />
internal class ThinClientDeviceImportConverter : DeviceImportConverterBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ThinClientDeviceImportConverter"/> class.
    /// </summary>
    /// <param name="localSolutionGraph">The graph the elements shall be stored in.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory type service.</param>
    /// <param name="deviceFactoryService">The frame and device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public ThinClientDeviceImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
                                                  IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
                                                  IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph,
        productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <inheritdoc />
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is read; any further top-level elements are ignored, and with
        // none the device stays empty.
        IModelBase? frontPlate = automationDevice.Elements.FirstOrDefault();
        if (frontPlate == null)
        {
            return;
        }

        List<IDeviceItem> amlDeviceItems = frontPlate.Elements.OfType<IDeviceItem>().ToList();
        CreateAndPlugDeviceItems(amlDeviceItems, tstDevice);
    }

    private void CreateAndPlugDeviceItems(IEnumerable<IDeviceItem> deviceItems, Device device)
    {
        // Unlike the Dalrilin 3RW5 converter, an item that cannot be resolved is skipped and the
        // remaining items are still imported.
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            if (deviceItem == null)
            {
                continue;
            }

            Article? deviceItemArticle = TstStructureHelper.GetDeviceItemArticle(deviceItem);
            if (null == deviceItemArticle)
            {
                continue;
            }

            Article? articleTypeMatchingMlfb = SearchFirstPossibleMlfb(deviceItemArticle);
            if (null == articleTypeMatchingMlfb)
            {
                continue;
            }

            // This CreateArticle overload takes no rack or slot, and a null result skips the item.
            Article? currentArticle = CreateArticle(deviceItem, articleTypeMatchingMlfb.Mlfb);
            if (null == currentArticle)
            {
                continue;
            }

            // Called even when the item has no children, in which case the accessory loop does
            // nothing.
            List<IDeviceItem> accessoryItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            CreateAndPlugAccessoryItems(accessoryItems, currentArticle);

            IEnumerable<ICommunicationInterface> amlInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, amlInterfaces, currentArticle);
        }
    }

    /// <summary>
    /// Takes the first filtered candidate in catalogue order, with no preference among candidates,
    /// and returns a new Article that carries only that number.
    /// </summary>
    private Article? SearchFirstPossibleMlfb(IArticle article)
    {
        // The full catalogue list is fetched again for every item.
        IEnumerable<string> mlfbs = ProductService.GetAllMlfb();
        List<string> articleMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, mlfbs).ToList();

        if (!articleMlfbs.Any())
        {
            return default;
        }

        return new Article(articleMlfbs.First());
    }

    /// <summary>
    /// Adds each resolved accessory separately as a one-element sequence and skips unresolved ones;
    /// children of an accessory are not visited.
    /// </summary>
    private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> accessoryItems, Article article)
    {
        foreach (IDeviceItem accessoryItem in accessoryItems)
        {
            Article? accessoryItemArticle = TstStructureHelper.GetDeviceItemArticle(accessoryItem);
            if (null == accessoryItemArticle)
            {
                continue;
            }

            DeviceFactory.AddAccessories(article, accessoryItemArticle.Mlfb.Yield());
        }
    }
}
