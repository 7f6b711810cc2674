/*
 * Filters the catalog entries offered for a slot by walking the list once, in order, and mutating
 * entries in place. Accessory entries pass without further checks. Failsafe articles are kept but
 * disabled while a Profibus interface module is plugged. Slot "0" takes only interface-module
 * folders, while other slots exclude them. Folders survive only when the helper finds valid
 * children.
 */
using Cyravex.SelectionTool.Business.Filters.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterEt200Al : ICatalogFilter
{
    private const string Accessories = "Accessories_Folder";
    private const string InterfaceModule = "InterfaceModule";
    /// <summary>
    /// Slot name of the interface module position; this slot alone is exempt from the
    /// empty-predecessor stop.
    /// </summary>
    private const string InterfaceModuleSlotPositionInRack = "0";
    private const string CatalogDisabledFDi = "CatalogDisabled.ET_200AL.FDiNotCompatible";

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph, CatalogItem? parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        var deviceItems = new List<CatalogItem>();
        // Materialized so the source is enumerated once.
        catalogList = catalogList.ToList();

        foreach (var catalogItem in catalogList)
        {
            if (CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, Accessories) ||
                CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem.ParentCatalogItem?.Item, Accessories))
            {
                deviceItems.Add(catalogItem);
                continue;
            }

            // Disabled rather than removed, with a text id giving the reason.
            if (catalogItem.IsArticle && IsFDiIncompatibleWithIm(catalogItem.Mlfb, device, solutionGraph, productService))
            {
                catalogItem.IsEnabled = false;
                catalogItem.IsEnabledTextIds = new[] { CatalogDisabledFDi };
                deviceItems.Add(catalogItem);
                continue;
            }

            // Ends the whole walk, not just this entry: the first entry reaching this point while
            // the predecessor slot is empty is dropped together with every later entry,
            // accessories included, so list order decides what still appears.
            if (CatalogFilterHelper.PredecessorSlotIsEmpty(slot, solutionGraph) && slot.Name != InterfaceModuleSlotPositionInRack)
            {
                break;
            }

            // Articles pass both branches; only folders are sorted by whether they carry the
            // interface module id.
            if (slot.Name == InterfaceModuleSlotPositionInRack)
            {
                if (!catalogItem.IsArticle && !CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, InterfaceModule))
                {
                    continue;
                }
            }
            else
            {
                if (!catalogItem.IsArticle && CatalogFilterHelper.ItemOrAncestorsHaveId(catalogItem, InterfaceModule))
                {
                    continue;
                }
            }
            
            // The predicate accepts every child, so only the helper's own checks decide whether a
            // folder is empty.
            if (!catalogItem.IsArticle && !CatalogFilterHelper.HasCatalogFolderValidChildren(catalogItem, device, solutionGraph, slot, productService, item => true))
            {
                continue;
            }

            deviceItems.Add(catalogItem);
        }

        return deviceItems;
    }

    private static bool IsFDiIncompatibleWithIm(string mlfb, Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        // True only when the article's IsFailsafe value reads as true and any module in the
        // device's racks is in both the Interfacemodule and Profibus article groups.
        return productService.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool() &&
               device.GetArticlesAllPluggedInRacks<Module>(solutionGraph).Any(module =>
                   productService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule") && productService.IsMemberOfArticleGroup(module.Mlfb, "Profibus"));
    }

    private bool CheckArticleTemperature(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device);
        ArgumentNullException.ThrowIfNull(productService);
        ArgumentNullException.ThrowIfNull(catalogItem);

        var temperatureMin = device["TemperatureMin"];
        var temperatureMax = device["TemperatureMax"];

        // A missing bound means no restriction, so the article passes.
        if (temperatureMin is null || temperatureMax is null)
        {
            return true;
        }

        var installationPosition = device["InstallationPosition"] as string;
        var isInstallationPositionVertical = !string.IsNullOrEmpty(installationPosition) && installationPosition == "vertical";

        // Example: TemperatureMin "-20" and TemperatureMax "60" become -20 and 60; the vertical
        // flag is true only for the exact value "vertical".
        return FilterHelperS7.CheckArticleTemperature(catalogItem.Mlfb, Convert.ToInt32(temperatureMin), Convert.ToInt32(temperatureMax),
            isInstallationPositionVertical, productService, device.DeviceTypeId);
    }
}
