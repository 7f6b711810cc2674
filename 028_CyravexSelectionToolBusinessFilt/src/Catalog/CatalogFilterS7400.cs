using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

/// <summary>
///     The catalog filter for S7-400.
/// </summary>
internal class CatalogFilterS7400 : ICatalogFilter
{
    /// <summary>
    /// Slot position that holds the CPU; items under "GoToTimCommand" are offered only for this
    /// slot, and also removed when no slot is given.
    /// </summary>
    private const int CpuSlotPosition = 1;

    private const string CatalogDisabledTextIdS7400HighAvailable = "CatalogDisabled.S7_400.HighAvailableCpus";
    private const string CatalogDisabledTextIdS7400HighAvailableIo = "CatalogDisabled.S7_400.HighAvailableIo";
    private const string CatalogDisabledTextIdS7400Failsafe = "CatalogDisabled.S7_400.FailsafeModules";


    /// <summary>
    /// One instance per filter so InitializeFor and ApplySiplusFilter share device state within a
    /// single GetFilterItems call.
    /// </summary>
    private readonly SiplusCatalogFilter _siplusCatalogFilter;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CatalogFilterS7400" /> class.
    /// </summary>
    public CatalogFilterS7400()
    {
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    /// <summary>
    /// Never removes an item: it always returns true and at most disables the item, so callers'
    /// false branches are not reached through this check.
    /// </summary>
    private bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {

        ArgumentNullException.ThrowIfNull(device, nameof(device));
        ArgumentNullException.ThrowIfNull(productService, nameof(productService));
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));

        // A missing or empty Failsafe property is treated as false, so non-failsafe devices are
        // the default.
        var value = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(value))
        {
            value = bool.FalseString;
        }

        // If Failsafe is active all articles are available.
        if (ObjectExtension.IsTruthy(value))
        {
            return true;
        }

        // Only electronic modules are subject to the failsafe rule; every other group passes
        // unchanged.
        var itemGroupNames = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();
        if (!itemGroupNames.Contains("ElectronicModule"))
        {
            return true;
        }

        var isFailsafe =  productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool();
        // value is already known falsy here, so only the article's IsFailsafe decides; failsafe
        // modules on a non-failsafe device are greyed out rather than hidden.
        if (ObjectExtension.IsFalsy(value) && !isFailsafe)
        {
            return true;
        }

        // Mutates the shared catalog item, so the disabled state is visible to later filters and
        // to the caller.
        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = new[] { CatalogDisabledTextIdS7400Failsafe };
        return true;
    }

    /// <summary>
    /// Returns false to hide CPUs whose HA flag differs from an HA device; on a non-HA device HA
    /// CPUs are disabled instead of hidden.
    /// </summary>
    private bool CheckCpuHighlyAvailable(Device device, CatalogItem catalogItem, IProductService productService)
    {
        // Reget the current value, it may have changed since the graph of this page ws created.
        var highlyAvailable = device.GetProperty("HighlyAvailable.Cpu.S7_400H") as string;
        // No HA property on the device means no HA restriction at all.
        if (highlyAvailable is null)
        {
            return true;
        }

        var isMemberOfCpuGroup = productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Cpu");

        // Do the business test only for articles of the cpu group and if the devices HA property has been set and there are is a change in the state of
        // HA.
        if (!isMemberOfCpuGroup)
        {
            return true;
        }

        var catalogItemIsHighlyAvailable = productService.GetArticlePropertyValue(catalogItem.Mlfb, "HighAvailability").AsBool();
        // Compared with bool.TrueString exactly, so only "True" counts; any other text, including
        // "true", is treated as not HA.
        var deviceIsHighlyAvailable = highlyAvailable == bool.TrueString;


        if (deviceIsHighlyAvailable == catalogItemIsHighlyAvailable)
        {
            return true;
        }

        // HA device with a non-HA CPU: hidden entirely.
        if (deviceIsHighlyAvailable)
        {
            return false;
        }

        // Non-HA device with an HA CPU: stays visible but disabled.
        CatalogFilterHelper.DisableCatalogItem(catalogItem, CatalogDisabledTextIdS7400HighAvailable);
        return true;
    }

    /// <summary>
    /// Always returns true; IO modules are only disabled, never hidden, by this check.
    /// </summary>
    private bool CheckIoHighlyAvailable(Device device, CatalogItem catalogItem, IProductService productService)
    {
        var highlyAvailable = device.GetProperty("HighlyAvailable.Io.S7_400H") as string;
        if (highlyAvailable is null)
        {
            return true;
        }

        var catalogItemIsHighlyAvailable = productService.GetArticlePropertyValue(catalogItem.Mlfb, "HighAvailability").AsBool();
        // Same exact-text comparison as for CPUs: only "True" enables the HA restriction.
        var deviceIsHighlyAvailable = highlyAvailable == bool.TrueString;


        // Disable all non-matching articles
        if (deviceIsHighlyAvailable && !catalogItemIsHighlyAvailable)
        {
            CatalogFilterHelper.DisableCatalogItem(catalogItem, CatalogDisabledTextIdS7400HighAvailableIo);
        }

        return true;
    }

    /// <summary>
    ///     Gets all filter items for S7-400
    /// </summary>
    /// <param name="slot">Current slot.</param>
    /// <param name="device">Current device.</param>
    /// <param name="solutionGraph">Current solution graph.</param>
    /// <param name="parentCatalogItem">Parent catalog item.</param>
    /// <param name="catalogList">Complete catalog list.</param>
    /// <param name="productService">Service to access the product it.</param>
    /// <returns>List of catalog items</returns>
    public IEnumerable<CatalogItem> GetFilterItems(Slot? slot, Device device, ISolutionGraph? solutionGraph, CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        //first step siplus: only certificated items
        _siplusCatalogFilter.InitializeFor(device);

        //second step s7-400 restrictions
        bool FilterCatalogItems(CatalogItem ci)
        {
            // Articles are checked directly, folders by whether their direct children would pass
            // the same check.
            var isArticle = ci.IsArticle;


            // CheckArticleFailsafe always returns true, so this branch never removes an article;
            // its effect is the disabling done inside it.
            if (isArticle && !CheckArticleFailsafe(device, ci, productService))
            {
                // no further checks if item shall be removed from catalog
                return false;
            }

            // For catalog folders all direct children must be added failsafe
            if (!isArticle && !CatalogFilterHelper.HasCatalogFolderValidChildren(ci, device, solutionGraph, slot, productService, item => CheckArticleFailsafe(device, item, productService)))
            {
                return false;
            }

            // Filter CPUs depending on high availability setting
            if (isArticle && CatalogFilterHelper.IsCatalogItemOfGroup(ci.Mlfb, "Cpu", productService) && !CheckCpuHighlyAvailable(device, ci, productService))
            {
                return false;
            }

            // Handle S7-400H IO. Those modules get disabled if an S7-400H CPU is selected and the catalogItem does not offer High-Availability.
            if (isArticle && CatalogFilterHelper.IsCatalogItemOfGroups(ci, ArticleGroup.InputOutputModules, productService) && !CheckIoHighlyAvailable(device, ci, productService))
            {
                return false;
            }

            // For catalog folders all direct children with positive CPU HA check must be added failsafe
            if (!isArticle && !CatalogFilterHelper.HasCatalogFolderValidChildren(ci, device, solutionGraph, slot, productService, item => CheckCpuHighlyAvailable(device, item, productService)))
            {
                // A folder with no child passing the CPU HA check is removed, so users never open
                // an empty CPU folder on an HA device.
                return false;
            }

            // For the first slot just the master has to be added
            if (CatalogFilterHelper.ItemOrAncestorsHaveId(ci, "GoToTimCommand") && slot?.SlotPositionInRack != CpuSlotPosition)
            {
                return false;
            }

            return true;
        }

        // Materialised so every check, including the disabling side effects, runs once before the
        // Siplus step sees the list.
        var filteredItems = catalogList.Where(FilterCatalogItems).ToList();
      

        //final step Siplus: disable non-certificated items
        filteredItems = _siplusCatalogFilter.ApplySiplusFilter(device, filteredItems, productService).ToList();

      

        return filteredItems;
    }
}
