/*
 * Filters the catalog for one slot by the slot's role: the power supply slot shows only items
 * under the PowerSupply folder, the interface module slot only items under InterfaceModule, and
 * any other slot items under ElectronicModules that pass the failsafe and relay-module checks.
 * Items under the Accessories folder are taken ahead of all other checks. GetFilterItems creates
 * the terminal module helper from the first product service it receives, and the relay checks
 * depend on that having happened. Folders are kept only when they have valid children, and the
 * resulting list goes through the Siplus filter prepared for the device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.IoSystems.Helper;
using Cyravex.Shared;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterEt200Isp : ICatalogFilter
{
    private readonly SiplusCatalogFilter _siplusCatalogFilter;
    /// <summary>
    /// Created by the first GetFilterItems call and reused afterwards; the relay checks dereference
    /// it with !, so calling them before GetFilterItems throws.
    /// </summary>
    private TerminalModulesHelper? _tmHelper;

    private const string Accessories = "Accessories_Folder";
    private const string DigitalOutputs = "Digital_Outputs";
    private const string ElectronicModules = "ElectronicModules";
    private const string InterfaceModule = "InterfaceModule";

    private const string PowerSupply = "PowerSupply_Folder";
    private const string Reservemodul = "Reservemodul";
    private const string CatalogDisabledTextIdEt200IspRelayModule = "CatalogDisabled.ET_200iSP.RelayModule";

    public CatalogFilterEt200Isp()
    {
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    public bool CheckCatalogItemsForDigitalOutputRelay(CatalogItem? catalogItem, Slot selectedSlot,
                                                       ISolutionGraph solutionGraph,
                                                       IProductService productService)
    {
        // Only a null item is rejected; every other exit returns true, so this check can disable
        // an item but never drops it.
        if (null == catalogItem)
            return false;

        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            // because a electronic module has no mlfb, return true to let it pass the filter which is not wanted
            return true;

        // Group membership is looked up by the catalog item's Id, not by its Mlfb.
        if (!productService.IsMemberOfArticleGroup(catalogItem.Id, "DigitalOutputRelay"))
            return true;

        var articles = selectedSlot.GetPredecessorSlot(solutionGraph).GetArticlesAll(solutionGraph);

        // Any accessory on the left slot that is neither a relay terminal module nor a pseudo
        // article disables the relay item with a text id, but the item still passes.
        if (articles.OfType<Accessory>().Any(a => !_tmHelper!.IsTerminalModuleRelay(a.Mlfb) && !_tmHelper!.IsPseudoArticle(a.Mlfb)))
        {
            catalogItem.IsEnabled = false;
            catalogItem.IsEnabledTextIds = [CatalogDisabledTextIdEt200IspRelayModule];
            return true;
        }

        return true;
    }

    public bool CheckCatalogItemsForLeftDigitalOutputRelayModule(CatalogItem? catalogItem, Slot selectedSlot,
                                                                 ISolutionGraph solutionGraph,
                                                                 IProductService productService)
    {
        if (null == catalogItem)
            return false;

        // Relay modules and reserve modules themselves always pass this check.
        if (productService.IsMemberOfArticleGroup(catalogItem.Id, "DigitalOutputRelay") ||
            productService.IsMemberOfArticleGroup(catalogItem.Id, "Reservemodule"))
            return true;

        //Get left placed Slot
        var predecessorSlot = selectedSlot.GetPredecessorSlot(solutionGraph);

        //Get selected articles
        var articles = predecessorSlot.GetArticlesAll(solutionGraph);

        //Prüfung, ob vorher DigitalOutputRelay platziert ist!
        var articlesInArticleGroupDigitalOutputRelay = articles.Any(a=>productService.IsMemberOfArticleGroup(a.Mlfb, "DigitalOutputRelay"));
        // Without a relay module on the left slot, or without a terminal module there, every item
        // passes.
        if (!articlesInArticleGroupDigitalOutputRelay)
            return true;

        var isTerminalModule  = articles.Any(a=>_tmHelper!.IsActualTerminalModule(a.Mlfb));

        if (!isTerminalModule)
            return true;

        // With both a relay module and a terminal module on the left, only items without an Mlfb
        // whose Id is ElectronicModules, Digital_Outputs or Reservemodul pass; every other item is
        // refused.
        if (string.IsNullOrEmpty(catalogItem.Mlfb))
        {
            if (ElectronicModules == catalogItem.Id || DigitalOutputs == catalogItem.Id || Reservemodul == catalogItem.Id)
                return true;
            return false;
        }

        return false;
    }

    public static bool CheckCatalogItemsForSecondPowerSupply(CatalogItem? catalogItem, Slot selectedSlot,
                                                             ISolutionGraph solutionGraph,
                                                             IProductService productService)
    {
        if (null == catalogItem)
            return false;

        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            // because a electronic module has no mlfb, return true to let it pass the filter, which is not wanted
            return true;

        // The group is checked by Id; items that are not power supplies pass.
        if (!productService.IsMemberOfArticleGroup(catalogItem.Id, "PowerSupply"))
            return true;

        //Get left placed Slot
        var predecessorSlot = selectedSlot.GetPredecessorSlot(solutionGraph);

        // If no PredecessorSlot, return true
        if (null == predecessorSlot)
            return true;

        //Get selected articles
        var articles = predecessorSlot.GetArticlesAll(solutionGraph);

        //Check, if there is a power-supply
        var article = articles.FirstOrDefault(a => productService.IsMemberOfArticleGroup(a.Mlfb, "PowerSupply"));

        // With no power supply on the left slot, any power supply may be placed.
        if (null == article)
            return true;

        //6ES7138-7EC00-0AA0
        //6ES7138-7EA01-0AA0
        if ("6ES7138-7EA01-0AA0" == catalogItem.Mlfb ||
            "6ES7138-7EC00-0AA0" == catalogItem.Mlfb)
            return true;

        // With a power supply already on the left, only the two order numbers above pass; any
        // other power supply returns false and is dropped.
        return false;
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
                                                   CatalogItem parentCatalogItem,
                                                   IEnumerable<CatalogItem> catalogList,
                                                   IProductService productService)
    {
        // A slot unknown to the graph yields no items, and neither the helper nor the Siplus
        // filter is set up.
        if (!solutionGraph.Exists(slot))
            return Enumerable.Empty<CatalogItem>();

        // Built only once; later calls with a different product service keep the first helper.
        _tmHelper ??= new TerminalModulesHelper(productService);
        // Prepared for this device on every call, before the Siplus filter is applied at the end.
        _siplusCatalogFilter.InitializeFor(device);
        var filteredCatalogItems = new List<CatalogItem>();
        var isPowerSupplySlot = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper.IsPowerSupplySlot(slot);
        var isInterfaceModuleSlot = Cyravex.Business.SelectionTool.Specific.IoSystems.Isp.Helper.IsInterfaceModuleSlot(slot);

        foreach (var catalogItem in catalogList)
        {
            // Accessories are kept before the predecessor check, but once that check ends the
            // loop, later items, accessories included, are not reached.
            if (catalogItem.ItemOrAncestorsHaveId(Accessories))
            {
                filteredCatalogItems.Add(catalogItem);
                continue;
            }

            // The check does not depend on the item, so on the first non-accessory item it either
            // ends the loop or stays false for the rest.
            if (CatalogFilterHelper.PredecessorSlotIsEmpty(slot, solutionGraph))
                break;

            if (isPowerSupplySlot)
            {
                if (!catalogItem.ItemOrAncestorsHaveId(PowerSupply))
                    continue;

                if (!CheckCatalogItemsForSecondPowerSupply(catalogItem, slot, solutionGraph, productService))
                    continue;
            }
            else if (isInterfaceModuleSlot)
            {
                if (!catalogItem.ItemOrAncestorsHaveId(InterfaceModule))
                    continue;
            }
            else
            {
                if (!catalogItem.ItemOrAncestorsHaveId(ElectronicModules))
                    continue;
                // The checks run in order and the first failure skips the item; the relay check
                // may disable an item that is still added.
                if (!catalogItem.CheckFailsafe(slot, solutionGraph, productService))
                    continue;

                if (!CheckCatalogItemsForLeftDigitalOutputRelayModule(catalogItem, slot, solutionGraph, productService))
                    continue;

                if (!CheckCatalogItemsForDigitalOutputRelay(catalogItem, slot, solutionGraph, productService))
                    continue;
            }

            // Folders are kept only when HasCatalogFolderValidChildren finds a child for this
            // slot, using the failsafe test as the criterion; articles skip this test.
            if (!catalogItem.IsArticle
                && !catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService, item => item.CheckFailsafe(slot, solutionGraph, productService)))
            {
                continue;
            }

            filteredCatalogItems.Add(catalogItem);
        }

        // The list returned by the Siplus filter replaces the collected one and is what the caller
        // receives.
        filteredCatalogItems = _siplusCatalogFilter.ApplySiplusFilter(device, filteredCatalogItems, productService);

        return filteredCatalogItems;
    }
}
