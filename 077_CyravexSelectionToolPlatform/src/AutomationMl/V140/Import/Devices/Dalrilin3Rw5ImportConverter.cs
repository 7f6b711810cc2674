using System.Collections.Generic;
using System.Linq;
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

internal class Dalrilin3Rw5ImportConverter : DeviceImportConverterBase
{
    private const string FailsafeMark = "HF";
    
    public Dalrilin3Rw5ImportConverter(ISolutionGraph localSolutionGraph, IProductService productService, IFailsafeService failsafeService,
        IAccessoryTypeService accessoryTypeService, IDeviceFactoryService deviceFactoryService, IAutomationProject automationProject, string deviceTypeId)
        : base(localSolutionGraph, productService, failsafeService, accessoryTypeService, deviceFactoryService, automationProject, deviceTypeId)
    {
    }

    /// <summary>
    /// Adds a rack to the given device, then adds device items to the rack in the right slots.
    /// Also makes sure they are plugged correctly.
    /// </summary>
    /// <param name="automationDevice">Automation device used for conversion.</param>
    /// <param name="tstDevice">TST device to adapt during conversion.</param>
    protected override void AddRackWithItems(IDevice automationDevice, Device tstDevice)
    {
        // Only the first rack is imported; a device without racks gets no items.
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
        foreach (var deviceItem in deviceItems)
        {
            // A null item, a missing article, no catalogue match or a failed creation skips only
            // that item.
            if (deviceItem == null)
            {
                continue;
            }
            
            // Set to false otherwise it´s not available for selection anymore.
            deviceItem.BuiltIn = false;
            
            var deviceItemArticle = deviceItem.GetDeviceItemArticle();
            
            if (deviceItemArticle == null)
            {
                continue;
            }
            
            // Sets the Mlfb, for which the article is available, prefered to be failsafe mlfb for failsafe one,
            // which might be wrong.
            var availableMlfb = SearchFirstPossibleMlfb(deviceItemArticle);
            
            if (availableMlfb == null)
            {
                continue;
            }
            
            var article = CreateArticle(deviceItem, availableMlfb.Mlfb);

            if (article == null)
            {
                continue;
            }
                     
            // Subitems like e.g. 3RV1901-1E
            var accessoryItems = deviceItem.Elements.OfType<IDeviceItem>().ToList();

            // Network interfaces are built for every item, whether or not it has sub-items.
            if (accessoryItems.Any())
            {
                CreateAndPlugAccessoryItems(accessoryItems, article);
            }

            var communicationInterfaces = deviceItem.GetDeviceItemInterfaces();
            BuildNetworkInterfacesAndPorts(device, communicationInterfaces, article);
        }
    }
    
    /// <summary>
    /// Returns the first possible mlfb of the given article, prefers failsafe if the input article is failsafe
    /// </summary>
    /// <param name="article">Incoming article</param>
    /// <returns>First possible mlfb</returns>
    private Article? SearchFirstPossibleMlfb(IArticle article)
    {
        var allMlfb = ProductService.GetAllMlfb(EditionsFilterMode.None);
        var mlfb = TstStructureHelper.FilterMlfbs(article.Mlfb, allMlfb).ToList();

        if (!mlfb.Any())
        {
            return null;
        }
            
        return new Article(IsFailsafe(article.Mlfb)
               ? mlfb.FirstOrDefault(mFile => IsFailsafe(mFile)) ?? mlfb.First()
               : mlfb.First());
    }
    
    private bool IsFailsafe(string mlfb)
    {
        // The failsafe mark is the two characters at index 9 and 10; numbers shorter than 11
        // characters throw.
        return mlfb.Substring(9, 2) == FailsafeMark;
    }

    private void CreateAndPlugAccessoryItems(IEnumerable<IDeviceItem> accessoryItems, Article article)
    {
        foreach (var accessoryItem in accessoryItems)
        {
            var accessoryArticle = accessoryItem.GetDeviceItemArticle();
            
            if (accessoryArticle == null)
            {
                continue;
            }
            
            // Each accessory is added on its own, one article number per call.
            DeviceFactory.AddAccessories(article, accessoryArticle.Mlfb.Yield());
        }
    }
}
