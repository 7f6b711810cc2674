/*
 * Filters catalog items for a device in one pass, dropping items that fail a chain of skip rules
 * and then passing the survivors to a SIPLUS filter initialized for the device. Articles go
 * through a failsafe check that can also flip their IsEnabled flag, so kept items may appear
 * disabled. Folders stay only when CatalogFilterHelper finds valid children under the same check.
 * A CPU with a plugged module whose MaxModuleCount is 0 hides the digital, analog and technology
 * folders and one article group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterS71200 : ICatalogFilter
{
    #region Constants

    private const string DigitalFolder = "S7_1200_Digital";
    private const string AnalogFolder = "S7_1200_Analog";
    private const string TechnologyFolder = "Technology";
    private const string NotPluggableOnMaxModuleCountNullGroupName = "NotPluggableOnMaxModuleCountNull";
    private const string EngineeringSoftwareAndSoftwareOptions = "EngineeringSoftwareAndSoftwareOptions";

    #endregion

    #region Private Members

    /// <summary>
    /// InitializeFor is called on it at the start of every GetFilterItems call, before
    /// ApplySiplusFilter runs on the kept items.
    /// </summary>
    private readonly SiplusCatalogFilter _siplusCatalogFilter;

    #endregion

    #region Public Methods

    public CatalogFilterS71200()
    {
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        _siplusCatalogFilter.InitializeFor(device);
        var filteredCatalogItems = new List<CatalogItem>();
        catalogList = catalogList.ToList();
        foreach (var catalogItem in catalogList)
        {
            // The engineering software folder is never offered, whatever the device.
            if (catalogItem.IsFolder && catalogItem.Id == EngineeringSoftwareAndSoftwareOptions) { continue; }

            // When the CPU rule holds, those three folders and articles in the
            // NotPluggableOnMaxModuleCountNull group are dropped; other items go on to the next
            // checks.
            if (CpuWithMaxModulesCountNull(device, solutionGraph, productService) &&
                ((!catalogItem.IsArticle && (catalogItem.Id == DigitalFolder || catalogItem.Id == AnalogFolder || catalogItem.Id == TechnologyFolder)) ||
                 (catalogItem.IsArticle && productService.IsMemberOfArticleGroup(catalogItem.Mlfb, NotPluggableOnMaxModuleCountNullGroupName))))
            {
                continue;
            }

            // The smart filter command entry is hidden only when the device's SiplusCatalog
            // property is truthy.
            if (!catalogItem.IsArticle && CheckCatalogItemsForSmartFilter(catalogItem) && device.GetProperty("SiplusCatalog").IsTruthy()) { continue; }

            if (catalogItem.IsArticle && !CheckArticleFailsafe(device, catalogItem, productService)) { continue; }

            if (!catalogItem.IsArticle)
            {
                bool ArticleFailsafe(CatalogItem item)
                {
                    return CheckArticleFailsafe(device, item, productService);
                }

                if (!CatalogFilterHelper.HasCatalogFolderValidChildren(catalogItem, device, solutionGraph, slot, productService, ArticleFailsafe))
                {
                    continue;
                }
            }

            filteredCatalogItems.Add(catalogItem);
        }

        // SIPLUS rules run only on items the loop above kept.
        filteredCatalogItems = _siplusCatalogFilter.ApplySiplusFilter(device, filteredCatalogItems, productService);
        return filteredCatalogItems;
    }

    #endregion

    #region Private Methods

    private static bool CheckCatalogItemsForSmartFilter(CatalogItem catalogItem)
    {
        return "OpenSmartFilterCommand" == catalogItem.Id;
    }

    /// <summary>
    /// Uses the first unplugged Rack article as the CPU and returns true as soon as an occupied
    /// slot holds a module whose MaxModuleCount is present and equals 0. No CPU, no slots or no
    /// match give false. Example: modules with counts 8 then 0 return true at the second slot.
    /// </summary>
    private bool CpuWithMaxModulesCountNull(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        var cpu = device.GetArticlesUnplugged<Rack>(solutionGraph).FirstOrDefault();

        if (cpu == null) { return false; }

        var moduleSlots = cpu.GetSlots(solutionGraph, false).ToList();

        if (!moduleSlots.Any()) { return false; }

        foreach (var moduleSlot in moduleSlots)
        {
            var currentModule = moduleSlot.PluggedModule(solutionGraph);
            if (currentModule == null) { continue; }

            var maxModuleCount = productService.GetArticlePropertyValue(currentModule.Mlfb, "MaxModuleCount");
            if (!maxModuleCount.IsNull && maxModuleCount.AsInt() == 0) { return true; }
        }

        return false;
    }

    /// <summary>
    /// Failsafe defaults to bool.FalseString when missing. A failsafe non-CPU article on a falsy
    /// device is kept but disabled; otherwise, on a device that is not truthy, articles are kept
    /// unchanged. On a truthy device a failsafe non-CPU article is kept and enabled, a non-failsafe
    /// CPU article is removed, and the rest are kept.
    /// </summary>
    private static bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);
        ArgumentNullException.ThrowIfNull(catalogItem);

        var failsafe = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(failsafe)) { failsafe = bool.FalseString; }

        var articleGroups = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();

        if (failsafe.IsFalsy() && productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool() && !articleGroups.Contains("Cpu"))
        {
            catalogItem.IsEnabled = false;
            return true;
        }

        if (!failsafe.IsTruthy()) { return true; }
        if (productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool() && !articleGroups.Contains("Cpu"))
        {
            catalogItem.IsEnabled = true;
            return true;
        }

        if (!productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool() &&
            articleGroups.Contains("Cpu"))
        {
            return false;
        }

        return true;
    }

    #endregion
}
