/*
 * Decides which catalog entries are offered, and which are shown disabled, for a slot of an ET
 * 200MP style device. GetFilterItems first finds the first interface module plugged in the
 * device's racks. For each entry it keeps accessory and signal-converter items unchecked and
 * applies the rules for rack positions 0, 1, 2 or any other. It then runs the power-supply,
 * failsafe, active-backplane and basic-IM checks. Those checks never remove an item; they call
 * DisableCatalogItem with a text id, so the item stays listed but disabled. Folders are kept only
 * when they still contain children, and the Siplus filter runs on the result last.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared;
using Cyravex.Graph;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable ConvertClosureToMethodGroup

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal sealed class CatalogFilterEt200Mp : ICatalogFilter
{
    /// <summary>
    /// Text ids passed to DisableCatalogItem to explain why an item is disabled.
    /// </summary>
    private const string CatalogDisabledTextIdEt200MpFailsafe = "CatalogDisabled.ET200_MP.FailsafeModules";
    private const string CatalogDisabledTextIdEt200MpStandard = "CatalogDisabled.ET200_MP.Standard";
    private const string CatalogDisabledTextIdEt200MpNotForBasicIm = "CatalogDisabled.ET200_MP.NotForBasicIm";
    private const string CatalogDisabledTextIdEt200MpWithActiveBackplaneIm = "CatalogDisabled.ET200_MP.ForActiveBackplane";
    private const string CatalogDisabledTextIdEt200MpNotWithActiveBackplaneIm = "CatalogDisabled.ET200_MP.NotForActiveBackplane";

    /// <summary>
    /// Catalog ids tested with ItemOrAncestorsHaveId, so each matches the item itself or any
    /// ancestor folder.
    /// </summary>
    private const string Accessories = "Accessories_Folder";
    private const string InterfaceModule = "Interfacemodules";
    private const string PowerModule = "Catalog_PowerModules";
    private const string PowerSupply = "Catalog_PowerSupplies";
    private const string Kommunikation = "Kommunikation";
    private const string GoToSignalConverterCommand = "GoToSignalConverterCommand";

    /// <summary>
    /// Fixed rack positions compared with slot.SlotPositionInRack; every other position is treated
    /// as a module slot by the default branch.
    /// </summary>
    private const int PowerModuleSlotPositionInRack = 0;
    private const int PowerSupplySlotPositionInRack = 1;
    private const int InterfaceModuleSlotPositionInRack = 2;

    private readonly SiplusCatalogFilter _siplusCatalogFilter = new SiplusCatalogFilter();

    /// <summary>
    /// A missing Failsafe property counts as false, and items without an Mlfb are left alone.
    /// Nothing happens when the device is not failsafe and the article is not flagged IsFailsafe.
    /// Otherwise a basic interface module is disabled as standard-only, whatever the device
    /// setting. Any other article is disabled only on a non-failsafe device. For example, an
    /// IsFailsafe article gets the failsafe text on a non-failsafe device but stays enabled on a
    /// failsafe one.
    /// </summary>
    private static void CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        var failsafe = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(failsafe))
            failsafe = bool.FalseString;

        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            return;

        if (failsafe.IsFalsy() && !productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool())
            return;

        if (IsBasicInterfaceModule(catalogItem, productService))
        {
            catalogItem.DisableCatalogItem(CatalogDisabledTextIdEt200MpStandard);
            return;
        }

        if (failsafe.IsTruthy())
            return;

        catalogItem.DisableCatalogItem(CatalogDisabledTextIdEt200MpFailsafe);
    }

    /// <summary>
    /// With an active backplane bus, standard interface modules (not HighFeature) are disabled. So
    /// are items under the Kommunikation folder that are not communication modules; &amp;&amp;
    /// binds tighter than ||, so the CommunicationModule test applies only to the Kommunikation
    /// case. Without the bus, slot covers are disabled instead.
    /// </summary>
    private static void CheckArticleActiveBackplane(Device device, CatalogItem catalogItem, IProductService productService)
    {
        if (HasActiveBackplaneBus(device))
        {
            var isArticleStandardIm = !IsHighFeature(catalogItem, productService) && IsInterfaceModule(catalogItem.Mlfb, productService);
            var communicationModule = IsCommunicationModule(productService, catalogItem);

            if (isArticleStandardIm ||
                catalogItem.ItemOrAncestorsHaveId(Kommunikation)
                && communicationModule == false)
            {
                catalogItem.DisableCatalogItem(CatalogDisabledTextIdEt200MpNotWithActiveBackplaneIm);
                return;
            }
        }
        else
        {
            if (IsSlotCover(catalogItem, productService))
                catalogItem.DisableCatalogItem(CatalogDisabledTextIdEt200MpWithActiveBackplaneIm);
        }
    }

    /// <summary>
    /// Recognises the smart filter command entry by its Id; GetFilterItems drops it when the device
    /// uses the Siplus catalog.
    /// </summary>
    private static bool CheckCatalogItemsForSmartFilter(CatalogItem catalogItem)
        => "OpenSmartFilterCommand" == catalogItem.Id;

    /// <summary>
    /// Disables an article in the NotForBasicInterfaceModule group once any ImBasic module is
    /// plugged in the device's racks. Items without an Mlfb return before the graph is queried.
    /// </summary>
    private static void CheckSupportForBasicIm(IProductService productService, ISolutionGraph solutionGraph, Device device,
        CatalogItem catalogItem)
    {
        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            return;
        if (!IsBasicInterfaceModulePlugged(productService, solutionGraph, device))
            return;
        if (!IsNotSupportedByBasicIm(productService, catalogItem))
            return;

        catalogItem.DisableCatalogItem(CatalogDisabledTextIdEt200MpNotForBasicIm);
    }

    /// <summary>
    /// Empty ids and items outside the power module folder fail, and folders inside it pass.
    /// Articles inside it pass unless they are in the PowerSupply group.
    /// </summary>
    private static bool FilterCatalogModuleForPowerModule(CatalogItem catalogItem, IProductService productService)
    {
        if (string.IsNullOrEmpty(catalogItem?.Id))
            return false;
        if (catalogItem.ItemOrAncestorsHaveId(PowerModule) == false)
            return false;
        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            return true;

        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply");
    }

    /// <summary>
    /// Same shape for the power supply folder, rejecting Powermodule articles; GetFilterItems also
    /// uses it in module slots to spot power supplies.
    /// </summary>
    private static bool FilterCatalogModuleForPowerSupplies(CatalogItem catalogItem, IProductService productService)
    {
        if (string.IsNullOrEmpty(catalogItem?.Id))
            return false;
        if (catalogItem.ItemOrAncestorsHaveId(PowerSupply) == false)
            return false;
        if (string.IsNullOrEmpty(catalogItem.Mlfb))
            return true;

        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Powermodule");
    }

    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
        CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        _siplusCatalogFilter.InitializeFor(device);

        var filteredCatalogList = new List<CatalogItem>();
        // Looked up once per call. When it is null, the power-supply and Profibus checks below are
        // skipped.
        var interfaceModule = GetInterfaceModule(device, solutionGraph, productService);

        foreach (var catalogItem in catalogList)
        {
            // Accessories and the signal converter command are kept before any slot or disabling
            // check.
            if (catalogItem.ItemOrAncestorsHaveId(Accessories) ||
                catalogItem.ParentCatalogItem?.Item.ItemOrAncestorsHaveId(Accessories) == true)
            {
                filteredCatalogList.Add(catalogItem);
                continue;
            }

            if (catalogItem.ItemOrAncestorsHaveId(GoToSignalConverterCommand))
            {
                filteredCatalogList.Add(catalogItem);
                continue;
            }

            // Past the three fixed positions, an empty predecessor slot ends the whole loop, so no
            // later entry is added, accessory ones included. Entries added earlier still reach the
            // Siplus filter.
            if (slot.PredecessorSlotIsEmpty(solutionGraph) &&
                slot.SlotPositionInRack != PowerModuleSlotPositionInRack &&
                slot.SlotPositionInRack != PowerSupplySlotPositionInRack &&
                slot.SlotPositionInRack != InterfaceModuleSlotPositionInRack)
                break;

            // At a fixed position, folders must lie under that slot's folder. At positions 0 and 1
            // articles must also pass the folder test, while at position 2 articles pass straight
            // through.
            switch (slot.SlotPositionInRack)
            {
                case PowerModuleSlotPositionInRack:
                    if (!catalogItem.IsArticle && !catalogItem.ItemOrAncestorsHaveId(PowerModule))
                        continue;
                    if (!FilterCatalogModuleForPowerModule(catalogItem, productService))
                        continue;
                    break;
                case PowerSupplySlotPositionInRack:
                    if (!catalogItem.IsArticle && !catalogItem.ItemOrAncestorsHaveId(PowerSupply))
                        continue;
                    if (!FilterCatalogModuleForPowerSupplies(catalogItem, productService))
                        continue;
                    break;
                case InterfaceModuleSlotPositionInRack:
                    if (!catalogItem.IsArticle && !catalogItem.ItemOrAncestorsHaveId(InterfaceModule))
                        continue;
                    break;
                default:
                    // Module slots drop interface-module and power-module folders, and any item
                    // whose parent lies under the power module folder.
                    if (!catalogItem.IsArticle && catalogItem.ItemOrAncestorsHaveId(InterfaceModule) ||
                        !catalogItem.IsArticle && catalogItem.ItemOrAncestorsHaveId(PowerModule))
                        continue;
                    if (catalogItem.ParentCatalogItem?.Item.ItemOrAncestorsHaveId(PowerModule) == true)
                        continue;
                    // An item with this exact Id stays listed but is disabled with the wrong-slot
                    // text.
                    if (catalogItem.Id == "6ES7505-0RB00-0AB0")
                        catalogItem.DisableCatalogItem("PowerSupplies.WrongSlot");
                    // With a Profibus interface module, entries the power-supply folder test
                    // accepts are left out of module slots.
                    if (interfaceModule is not null && productService.IsMemberOfArticleGroup(interfaceModule.Mlfb!, "Profibus"))
                    {
                        if (FilterCatalogModuleForPowerSupplies(catalogItem, productService))
                            continue;
                    }
                    break;
            }

            // Runs for every remaining entry, but CheckPowerSupplies ignores anything that is not
            // a power-supply article.
            if (interfaceModule is not null)
                CheckPowerSupplies(catalogItem, interfaceModule, productService);

            if (catalogItem.IsArticle)
            {
                CheckArticleFailsafe(device, catalogItem, productService);
                CheckArticleActiveBackplane(device, catalogItem, productService);
            }
            else
            {
                // Ordnerstruktur darf nur in den Katalog übernommen werden, wenn sie auch tatsächlich Components enthält.
                if (catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService, _ => true) == false)
                    continue;
            }

            // Leaving this branch empty is what drops the entry, because only the else branch adds
            // to the list.
            if (catalogItem.IsArticle == false && CheckCatalogItemsForSmartFilter(catalogItem) &&
                device.GetProperty("SiplusCatalog").IsTruthy())
            {
                // PS-Smart-Filter bei nicht verfügbar ausblenden
            }
            else
            {
                if (catalogItem.IsArticle)
                    CheckSupportForBasicIm(productService, solutionGraph, device, catalogItem);

                // Ordnerstruktur darf nur in den Katalog übernommen werden, wenn sie auch tatsächlich Components enthält.
                if (catalogItem.IsArticle == false &&
                    catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService, _ => true) == false)
                    continue;

                filteredCatalogList.Add(catalogItem);
            }
        }

        // Runs after all other checks, on the same device passed to InitializeFor at the start.
        filteredCatalogList = _siplusCatalogFilter.ApplySiplusFilter(device, filteredCatalogList, productService).ToList();
        return filteredCatalogList;
    }

    /// <summary>
    /// If the plugged interface module's product has PowerConsumptionBackplaneBus, power supplies
    /// stay enabled. Otherwise every power-supply article is disabled with
    /// PowerSupplies.NotAllowed.
    /// </summary>
    private static void CheckPowerSupplies(CatalogItem catalogItem, Module interfaceModule, IProductService productService)
    {
        if (productService.HasProperty(interfaceModule.Mlfb!, "PowerConsumptionBackplaneBus"))
            return;

        if (!catalogItem.IsArticle || !catalogItem.ItemOrAncestorsHaveId(PowerSupply))
            return;

        catalogItem.DisableCatalogItem("PowerSupplies.NotAllowed");
    }

    /// <summary>
    /// Returns the first module in the device's racks whose Mlfb is in the Interfacemodule group,
    /// or null when there is none.
    /// </summary>
    private static Module? GetInterfaceModule(Device device, ISolutionGraph solutionGraph, IProductService productService)
    {
        var plugedInterfaceModules = device.GetArticlesPluggedInRacks<Module>(solutionGraph);
        return plugedInterfaceModules.FirstOrDefault(module => IsInterfaceModule(module.Mlfb!, productService));
    }

    private static bool IsBasicInterfaceModulePlugged(IProductService productService, ISolutionGraph solutionGraph, Device device)
    {
        var plugedInterfaceModules = device.GetPluggedModulesInRacksByArticleGroup("ImBasic", solutionGraph, productService);
        return plugedInterfaceModules.Any();
    }

    private static bool IsMultiSlotModule(CatalogItem catalogItem, IProductService productService)
    {
        var slotCount = productService.GetArticlePropertyValue(catalogItem.Mlfb, "SlotCount").AsInt();
        return slotCount > 1;
    }

    /// <summary>
    /// Each predicate below tests one device property or one article group of the item's Mlfb
    /// through the product service.
    /// </summary>
    private static bool HasActiveBackplaneBus(Device device)
    {
        return device.GetProperty("ActiveBackplaneBus").IsTruthy();
    }

    private static bool IsSlotCover(CatalogItem catalogItem, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "SlotCover");
    }

    private static bool IsHighFeature(CatalogItem catalogItem, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "HighFeature");
    }

    private static bool IsInterfaceModule(string mlfb, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "Interfacemodule");
    }

    private static bool IsBasicInterfaceModule(CatalogItem catalogItem, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "ImBasic");
    }

    private static bool IsCommunicationModule(IProductService productService, CatalogItem catalogItem)
        => productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "CommunicationModule");

    private static bool IsNotSupportedByBasicIm(IProductService productService, CatalogItem catalogItem)
        => productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "NotForBasicInterfaceModule");
}
