/*
 * Decides which catalog items a device is offered for a given rack slot, and marks some of the
 * kept items as disabled with a reason text id. GetFilterItems walks the list once. Accessory
 * entries and a few command entries pass straight through. Every other item goes through a switch
 * on slot position (0 power module, 1 power supply, 2 CPU, later slots everything else), then
 * through per-article checks for configuration control, failsafe, high availability and the active
 * backplane bus. Folders survive only if HasCatalogFolderValidChildren accepts them with these
 * checks as predicates. The device properties Failsafe, HighAvailabilityAndRedundancy,
 * ActiveBackplaneBus and SiplusCatalog steer the checks. Survivors then pass the injected motion
 * filter and finally the Siplus filter.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Filters.Helper;

namespace Cyravex.SelectionTool.Business.Filters.Catalog;

internal class CatalogFilterS71500 : ICatalogFilter
{
    /// <summary>
    /// Text ids written to IsEnabledTextIds on disabling. The failsafe id marks a failsafe non-CPU
    /// article on a device with a falsy Failsafe value. The standard id marks a non-failsafe CPU on
    /// a device with a truthy Failsafe value.
    /// </summary>
    private const string CatalogDisabledTextIdS71500Failsafe = "CatalogDisabled.S7_1500.FailsafeModules";
    private const string CatalogDisabledTextIdS71500Standard = "CatalogDisabled.S7_1500.Standard";
    private const string CatalogDisabledTextIdS71500ActiveBackplaneBus = "CatalogDisabled.S7_1500.ActiveBackplaneBus";

    /// <summary>
    /// Used when a device with the bus but without HighAvailabilityAndRedundancy meets an HA or
    /// redundant CPU, and for redundant CPUs on an HA device with the bus.
    /// </summary>
    private const string CatalogDisabledTextIdS71500ActiveBackplaneBusRedundantCpu =
        "CatalogDisabled.S7_1500.ActiveBackplaneBusRedundantCpu";

    /// <summary>
    /// Colour status texts set together with the failsafe text ids, paired crosswise: the failsafe
    /// text id gets StandardUnavailable.
    /// </summary>
    private const string FailsafeUnavailable = "MDC.Info.Status.Failsafe";
    private const string StandardUnavailable = "MDC.Info.Status.Standard";
    /// <summary>
    /// Catalog ids tested through ItemOrAncestorsHaveId to tell which catalog branch an item
    /// belongs to.
    /// </summary>
    private const string Accessories = "Accessories_Folder";
    private const string Cpu = "CpuModules";
    private const string Communication = "Kommunikation";
    private const string PowerModule = "Catalog_PowerModules";
    private const string PowerSupply = "Catalog_PowerSupplies";
    private const string EngineeringSoftwareAndSoftwareOptions = "EngineeringSoftwareAndSoftwareOptions";
    /// <summary>
    /// Rack positions the switch in GetFilterItems branches on. Position 0 also stands in for a
    /// missing slot in the backplane check, and positions above 2 go to the default branch.
    /// </summary>
    private const int PowerModuleSlotPositionInRack = 0;
    private const int PowerSupplySlotPositionInRack = 1;
    private const int CpuModuleSlotPositionInRack = 2;
    /// <summary>
    /// Injected filter, applied to the survivors after the loop and before the Siplus filter.
    /// </summary>
    private readonly ICpuLoadStatusCatalogFilter _motionFilter;
    /// <summary>
    /// Created per instance, initialized for the device at the start of each GetFilterItems call
    /// and applied last.
    /// </summary>
    private readonly SiplusCatalogFilter _siplusCatalogFilter;

    /// <summary>
    /// Text id for an HA or redundant CPU offered to a device without
    /// HighAvailabilityAndRedundancy; the CPU stays listed but disabled.
    /// </summary>
    private const string CatalogDisabledTextIdS71500HighAvailabilityAndRedundancy =
        "CatalogDisabled.S7_1500.HighAvailabilityAndRedundancyCpus";

    public CatalogFilterS71500(ICpuLoadStatusCatalogFilter motionFilter)
    {
        _motionFilter = motionFilter;
        _siplusCatalogFilter = new SiplusCatalogFilter();
    }

    /// <summary>
    /// Returns true on every path, so it disables but never removes. A missing or empty Failsafe
    /// property counts as "False", and an article without Mlfb is left alone. With a falsy value, a
    /// failsafe article outside the Cpu group is disabled with the failsafe id and
    /// StandardUnavailable. With a truthy value, a CPU whose IsFailsafe is false is disabled with
    /// the standard id and FailsafeUnavailable.
    /// </summary>
    private static bool CheckArticleFailsafe(Device device, CatalogItem catalogItem, IProductService productService)
    {
        ArgumentNullException.ThrowIfNull(device, nameof(device));
        ArgumentNullException.ThrowIfNull(productService, nameof(productService));
        ArgumentNullException.ThrowIfNull(catalogItem, nameof(catalogItem));
        var value = device.GetProperty("Failsafe")?.ToString();
        if (string.IsNullOrEmpty(value)) value = bool.FalseString;
        if (string.IsNullOrEmpty(catalogItem.Mlfb)) return true;
        var articleGroups = productService.GetArticleGroupNames(catalogItem.Mlfb).ToList();
        if (value.IsFalsy() && !productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool())
            return true;
        if (value.IsFalsy() && productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool() &&
            articleGroups.Contains("Cpu")) return true;
        if (value.IsTruthy() && productService.GetArticlePropertyValue(catalogItem.Mlfb, "IsFailsafe").AsBool() &&
            articleGroups.Contains("Cpu")) return true;
        if (value.IsTruthy() && !articleGroups.Contains("Cpu"))
            return true;
        // Any value that is not falsy picks the standard text id here.
        var textId = value.IsFalsy() ? CatalogDisabledTextIdS71500Failsafe : CatalogDisabledTextIdS71500Standard;
        DisableCatalogItem(catalogItem, textId);
        catalogItem.ColorStatusText = textId == CatalogDisabledTextIdS71500Failsafe
            ? StandardUnavailable
            : FailsafeUnavailable;
        return true;
    }

    /// <summary>
    /// Matches the smart filter command entry by exact Id; GetFilterItems hides it when
    /// SiplusCatalog is truthy.
    /// </summary>
    private static bool CheckCatalogItemsForSmartFilter(CatalogItem catalogItem)
    {
        return "OpenSmartFilterCommand" == catalogItem.Id;
    }

    /// <summary>
    /// A null item or empty Id yields false, as does an item outside the power module branch.
    /// Inside that branch, folders without Mlfb pass, and articles pass unless they are in the
    /// PowerSupply group.
    /// </summary>
    private static bool FilterCatalogModuleForPowerModule(CatalogItem catalogItem, IProductService productService)
    {
        if (string.IsNullOrEmpty(catalogItem?.Id)) return false;
        if (!catalogItem.ItemOrAncestorsHaveId(PowerModule)) return false;
        if (string.IsNullOrEmpty(catalogItem.Mlfb)) return true;
        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply");
    }

    /// <summary>
    /// Counterpart for the power supply branch: articles in the Powermodule group are rejected.
    /// </summary>
    private static bool FilterCatalogModuleForPowerSupplies(CatalogItem catalogItem, IProductService productService)
    {
        if (string.IsNullOrEmpty(catalogItem?.Id)) return false;
        if (!catalogItem.ItemOrAncestorsHaveId(PowerSupply)) return false;
        if (string.IsNullOrEmpty(catalogItem.Mlfb)) return true;
        return !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Powermodule");
    }

    /// <summary>
    /// The result keeps catalogList order. Each item is added once or skipped, then the list passes
    /// the motion and Siplus filters in that order.
    /// </summary>
    public IEnumerable<CatalogItem> GetFilterItems(Slot slot, Device device, ISolutionGraph solutionGraph,
        CatalogItem parentCatalogItem, IEnumerable<CatalogItem> catalogList, IProductService productService)
    {
        // Must run before ApplySiplusFilter at the end so the Siplus filter is prepared for this
        // device.
        _siplusCatalogFilter.InitializeFor(device);
        var catalogItems = new List<CatalogItem>();
        catalogList = catalogList.ToList();
        // Read once per call; it steers the CPU slot, the default slot and the HA checks after the
        // switch.
        var isHighAvailabilityAndRedundancy = IsDeviceHighAvailabilityAndRedundancy(device);
        foreach (var catalogItem in catalogList)
        {
            // The engineering software folder is never offered, whatever the slot.
            if (catalogItem.IsFolder && catalogItem.Id == EngineeringSoftwareAndSoftwareOptions) continue;
            // Accessories, items whose parent is an accessory, and the signal converter command
            // skip every later check, including slot rules and disabling.
            if (IsAccessories(catalogItem) || IsAccessories(catalogItem.ParentCatalogItem?.Item))
            {
                catalogItems.Add(catalogItem);
            }
            else if (catalogItem.ItemOrAncestorsHaveId("GoToSignalConverterCommand"))
            {
                catalogItems.Add(catalogItem);
            }
            else
            {
                // The TIM command is kept unchecked except in slots 0 and 1. With no slot, both
                // null comparisons are true, so it is kept as well.
                if (catalogItem.ItemOrAncestorsHaveId("GoToTimCommand") && slot?.SlotPositionInRack != 0 &&
                    slot?.SlotPositionInRack != 1)
                {
                    catalogItems.Add(catalogItem);
                    continue;
                }

                if (null != slot)
                {
                    // From slot 3 on, an empty predecessor slot ends the whole loop, because this
                    // break leaves the foreach rather than a switch. Items already added are kept;
                    // the rest are dropped.
                    if (slot.PredecessorSlotIsEmpty(solutionGraph) && slot.SlotPositionInRack != 0 &&
                        slot.SlotPositionInRack != 1 && slot.SlotPositionInRack != 2)
                        break;
                    // Inside the switch, continue skips the item, while break moves on to the
                    // common checks below.
                    switch (slot.SlotPositionInRack)
                    {
                        case PowerModuleSlotPositionInRack:
                            // Slot 0 keeps only the power module branch;
                            // FilterCatalogModuleForPowerModule also drops articles outside it.
                            if (!catalogItem.IsArticle && !catalogItem.ItemOrAncestorsHaveId(PowerModule)) continue;

                            if (!CatalogFilterS71500.FilterCatalogModuleForPowerModule(
                                    catalogItem, productService))
                                continue;

                            break;

                        case PowerSupplySlotPositionInRack:
                            // Slot 1 offers nothing once the device holds a highly available CPU;
                            // otherwise it keeps only the power supply branch.
                            if (HasHighAvailableCpu(device, solutionGraph, productService) ||
                                !catalogItem.IsArticle && !catalogItem.ItemOrAncestorsHaveId(PowerSupply))
                                continue;

                            if (!CatalogFilterS71500.FilterCatalogModuleForPowerSupplies(
                                    catalogItem, productService))
                                continue;

                            break;

                        case CpuModuleSlotPositionInRack:
                            // Slot 2 drops folders outside the Cpu branch. On an HA device it also
                            // drops CPU articles in neither HighlyAvailable nor Redundant.
                            if (!catalogItem.IsArticle && !catalogItem.ItemOrAncestorsHaveId(Cpu)) continue;
                            if (isHighAvailabilityAndRedundancy && IsCpu(catalogItem, productService) &&
                                !IsHighAvailabilityOrRedundancy(catalogItem, productService)) continue;
                            break;

                        default:
                            // Later slots drop folders in the Cpu or power module branch. On an HA
                            // device they also drop any folder outside the communication and power
                            // supply branches. && binds tighter than ||, so the HA condition
                            // belongs only to the third clause.
                            if (!catalogItem.IsArticle && (catalogItem.ItemOrAncestorsHaveId(Cpu) ||
                                                           catalogItem.ItemOrAncestorsHaveId(PowerModule) ||
                                                           isHighAvailabilityAndRedundancy &&
                                                           !catalogItem.ItemOrAncestorsHaveId(Communication) &&
                                                           !catalogItem.ItemOrAncestorsHaveId(PowerSupply)))
                                continue;

                            // This one article stays listed but is disabled with
                            // PowerSupplies.WrongSlot unless the device has an HA or redundant
                            // CPU.
                            if (catalogItem.Id.Equals("6ES7505-0RB00-0AB0") &&
                                !HasHighAvailableOrRedundantCpu(device, solutionGraph, productService))
                                DisableCatalogItem(catalogItem, "PowerSupplies.WrongSlot");

                            // An item whose parent lies in the power module branch must pass
                            // FilterCatalogModuleForPowerSupplies. It survives only if it is also
                            // in the power supply branch and, as an article, not in the
                            // Powermodule group.
                            if ((catalogItem.ParentCatalogItem?.Item).ItemOrAncestorsHaveId(PowerModule) &&
                                !CatalogFilterS71500.FilterCatalogModuleForPowerSupplies(catalogItem,
                                    productService)) continue;
                            break;
                    }
                }

                // Common checks for every slot, and the only checks when slot is null. Articles
                // must support configuration control.
                if (catalogItem.IsArticle &&
                    !CatalogFilterHelper.CheckCatalogItemForConfigurationControlSupport(device, catalogItem,
                        productService)) continue;
                // CheckArticleFailsafe returns true on every path, so this line disables but never
                // skips.
                if (catalogItem.IsArticle && !CheckArticleFailsafe(device, catalogItem, productService)) continue;
                // On an HA device, every article outside the Powermodule group must be
                // HighlyAvailable or Redundant.
                if (catalogItem.IsArticle && isHighAvailabilityAndRedundancy &&
                    !IsPowerModule(catalogItem, productService) &&
                    !IsHighAvailabilityOrRedundancy(catalogItem, productService)) continue;
                // Folders pass only if HasCatalogFolderValidChildren accepts them with the
                // failsafe check as predicate. That check returns true on every path and may
                // disable the child it receives.
                if (!catalogItem.IsArticle)
                    if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService,
                            item => CheckArticleFailsafe(device, item, productService)))
                        continue;

                // Without a slot the position counts as slot 0, which the backplane check exempts
                // like slots 0 and 1.
                if (catalogItem.IsArticle && !CheckArticleActiveBackplane(isHighAvailabilityAndRedundancy,
                        slot?.SlotPositionInRack ?? PowerModuleSlotPositionInRack, device, catalogItem, productService, solutionGraph)) continue;
                // The smart filter command is hidden when the device's SiplusCatalog property is
                // truthy.
                if (!catalogItem.IsArticle && CatalogFilterS71500.CheckCatalogItemsForSmartFilter(catalogItem) &&
                    device.GetProperty("SiplusCatalog").IsTruthy()) continue;
                // Folder check with a predicate that accepts every child.
                if (!catalogItem.IsArticle)
                    if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService,
                            item => true))
                        continue;

                // Folders also need a child passing CheckHighAvailabilityAndRedundancy, which
                // rejects CPUs in neither HA group on an HA device.
                if (!catalogItem.IsArticle)
                    if (!catalogItem.HasCatalogFolderValidChildren(device, solutionGraph, slot, productService,
                            item => CheckHighAvailabilityAndRedundancy(isHighAvailabilityAndRedundancy, item,
                                productService)))
                        continue;

                catalogItems.Add(catalogItem);
            }
        }

        // Motion filter first, Siplus filter last; both take and return a List.
        catalogItems = _motionFilter.ApplyMotionFilter(catalogItems, productService, solutionGraph, device);
        catalogItems = _siplusCatalogFilter.ApplySiplusFilter(device, catalogItems, productService);

        return catalogItems;
    }

    /// <summary>
    /// Returns false only for a CPU article in neither HighlyAvailable nor Redundant, on a device
    /// with a truthy ActiveBackplaneBus and no HighAvailabilityAndRedundancy. Every other path
    /// returns true, some after disabling the item.
    /// </summary>
    private bool CheckArticleActiveBackplane(bool isHighAvailabilityAndRedundancy, int slotPositionInRack,
        Device device,
        CatalogItem catalogItem, IProductService productService, ISolutionGraph solutionGraph)
    {
        // Without the bus, an HA device disables articles from slot 2 on that are in the
        // CommunicationProcessor, PowerModule24V or PowerSupply230V groups, when it already holds
        // a highly available CPU.
        if (!device.GetProperty("ActiveBackplaneBus").IsTruthy())
        {
            if (!isHighAvailabilityAndRedundancy) return true;
            if (slotPositionInRack <= 1) return true;
            if (!productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "CommunicationProcessor") &&
                !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerModule24V") &&
                !productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "PowerSupply230V")) return true;
            if (HasHighAvailableCpu(device, solutionGraph, productService))
                catalogItem.DisableCatalogItem(CatalogDisabledTextIdS71500ActiveBackplaneBus);
            return true;
        }

        // With the bus on a non-HA device, plain CPUs are removed and HA or redundant CPUs stay
        // but are disabled.
        if (!isHighAvailabilityAndRedundancy && IsCpu(catalogItem, productService))
        {
            if (!isHighAvailabilityAndRedundancy && !IsHighAvailabilityOrRedundancy(catalogItem, productService))
                return false;
            catalogItem.DisableCatalogItem(CatalogDisabledTextIdS71500ActiveBackplaneBusRedundantCpu);
            return true;
        }

        // Reached on an HA device or for a non-CPU article; redundant CPUs are disabled with the
        // same text id.
        if (IsCpu(catalogItem, productService) && productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Redundant"))
            catalogItem.DisableCatalogItem(CatalogDisabledTextIdS71500ActiveBackplaneBusRedundantCpu);

        return true;
    }

    /// <summary>
    /// Assigns a new one-element list, replacing any earlier disable reason rather than adding to
    /// it.
    /// </summary>
    private static void DisableCatalogItem(CatalogItem catalogItem, string textId)
    {
        catalogItem.IsEnabled = false;
        catalogItem.IsEnabledTextIds = [textId];
    }

    private bool IsAccessories(CatalogItem catalogItem)
    {
        return catalogItem.ItemOrAncestorsHaveId(Accessories);
    }

    /// <summary>
    /// Folder-child predicate. HA communication processors pass. On a non-HA device, HA or
    /// redundant CPUs pass but are disabled. On an HA device, CPUs in neither group fail.
    /// Everything else passes.
    /// </summary>
    private bool CheckHighAvailabilityAndRedundancy(bool isHighAvailabilityAndRedundancy, CatalogItem catalogItem,
        IProductService productService)
    {
        if (productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "CommunicationProcessor") &&
            productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "HighlyAvailable"))
            return true;
        if (!isHighAvailabilityAndRedundancy && IsCpu(catalogItem, productService) &&
            IsHighAvailabilityOrRedundancy(catalogItem, productService))
        {
            catalogItem.DisableCatalogItem(CatalogDisabledTextIdS71500HighAvailabilityAndRedundancy);
            return true;
        }

        return !(isHighAvailabilityAndRedundancy && IsCpu(catalogItem, productService) &&
                 !IsHighAvailabilityOrRedundancy(catalogItem, productService));
    }

    private static bool IsDeviceHighAvailabilityAndRedundancy(Device device)
    {
        return device.GetProperty("HighAvailabilityAndRedundancy").IsTruthy();
    }

    /// <summary>
    /// Null items and folders yield false, so a folder never counts as HA or redundant.
    /// </summary>
    private bool IsHighAvailabilityOrRedundancy(CatalogItem catalogItem, IProductService productService)
    {
        if (catalogItem is null || !catalogItem.IsArticle) return false;
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "HighlyAvailable") ||
               productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Redundant");
    }

    private bool IsCpu(CatalogItem catalogItem, IProductService productService)
    {
        if (catalogItem is null || !catalogItem.IsArticle) return false;
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Cpu");
    }

    /// <summary>
    /// Scans the modules GetArticlesAll returns for the device from the graph; the method below
    /// also accepts Redundant CPUs.
    /// </summary>
    private bool HasHighAvailableCpu(Device device, ISolutionGraph graph, IProductService productService)
    {
        return device.GetArticlesAll<Module>(graph).Any(article =>
            productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu") &&
            productService.IsMemberOfArticleGroup(article.Mlfb, "HighlyAvailable"));
    }

    private bool HasHighAvailableOrRedundantCpu(Device device, ISolutionGraph graph, IProductService productService)
    {
        return device.GetArticlesAll<Module>(graph).Any(article =>
            productService.IsMemberOfArticleGroup(article.Mlfb, "Cpu") && (
                productService.IsMemberOfArticleGroup(article.Mlfb, "HighlyAvailable") ||
                productService.IsMemberOfArticleGroup(article.Mlfb, "Redundant")));
    }

    /// <summary>
    /// Unlike IsCpu, it has no null or article guard; GetFilterItems calls it only for articles.
    /// </summary>
    private bool IsPowerModule(CatalogItem catalogItem, IProductService productService)
    {
        return productService.IsMemberOfArticleGroup(catalogItem.Mlfb, "Powermodule");
    }
}
