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
internal class Dalrilin3Rw5ImportConverter : DeviceImportConverterBase
{
    private const string FailsafeMark = "HF";

    /// <summary>
    /// Initializes a new instance of the <see cref="Dalrilin3Rw5ImportConverter"/> class.
    /// </summary>
    /// <param name="localSolutionGraph">The graph the elements shall be stored in.</param>
    /// <param name="productService">The product service.</param>
    /// <param name="failsafeService">The failsafe service.</param>
    /// <param name="accessoryTypeService">The accessory type service.</param>
    /// <param name="deviceFactoryService">The frame and device factory service.</param>
    /// <param name="automationProject">The automation project.</param>
    /// <param name="deviceTypeId">The device type id.</param>
    public Dalrilin3Rw5ImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
                                            IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService,
                                            IAutomationProject automationProject, string deviceTypeId) : base(localSolutionGraph, productService,
        failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <inheritdoc />
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first element is used; its child device items are the ones imported.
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
        // A null item, or any item that cannot be resolved, is skipped and the loop goes on with
        // the next item.
        foreach (IDeviceItem deviceItem in deviceItems)
        {
            if (deviceItem == null)
            {
                continue;
            }

            // Cleared before reading the article so that every item is imported, whatever flag the
            // file carried.
            deviceItem.BuiltIn = false;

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

            Article? currentArticle = CreateArticle(deviceItem, articleTypeMatchingMlfb.Mlfb);
            if (null == currentArticle)
            {
                continue;
            }

            List<IDeviceItem> accessoryItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();
            // Network interfaces are built for every item, whether or not it has accessory children.
            if (accessoryItems.Any())
            {
                CreateAndPlugAccessoryItems(accessoryItems, currentArticle);
            }

            IEnumerable<ICommunicationInterface> amlInterfaces = TstStructureHelper.GetDeviceItemInterfaces(deviceItem);

            BuildNetworkInterfacesAndPorts(device, amlInterfaces, currentArticle);
        }
    }

    private Article? SearchFirstPossibleMlfb(IArticle article)
    {
        IEnumerable<string> mlfbs = ProductService.GetAllMlfb();
        List<string> articleMlfbs = TstStructureHelper.FilterMlfbs(article.Mlfb, mlfbs).ToList();

        if (!articleMlfbs.Any())
        {
            return default;
        }

        // When the imported number is failsafe, a failsafe candidate is preferred; without one
        // the first candidate is taken.
        bool isFailsafe = IsFailsafe(article.Mlfb);

        return new Article(isFailsafe
                               ? articleMlfbs.FirstOrDefault(mlfb => IsFailsafe(mlfb)) ?? articleMlfbs.First()
                               : articleMlfbs.First());
    }

    /// <summary>
    /// Order numbers carry the failsafe mark at characters 10 and 11 (offset 9, length 2);
    /// Substring throws for numbers shorter than 11 characters.
    /// </summary>
    private bool IsFailsafe(string mlfb)
    {
        return mlfb.Substring(9, 2) == FailsafeMark;
    }

    private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> accessoryItems, Article article)
    {
        foreach (IDeviceItem accessoryItem in accessoryItems)
        {
            Article? accessoryItemArticle = TstStructureHelper.GetDeviceItemArticle(accessoryItem);
            if (null == accessoryItemArticle)
            {
                continue;
            }

            // Each accessory is added on its own with a one-element sequence.
            DeviceFactory.AddAccessories(article, accessoryItemArticle.Mlfb.Yield());
        }
    }
}
