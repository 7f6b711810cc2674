/*
 * Gathers the injected application services behind read-only properties and adds helper queries
 * that look up articles by their mlfb string, mostly through ProductService. Address-space
 * calculations choose a device-family helper from the device type string. The Filter methods
 * narrow candidate base units by one feature, and most of them fall back to the opposite set when
 * the preferred set is empty. Article group members and available accessories are cached in
 * dictionaries, each locked on itself. The slot position of the S7_1200 CPU is computed on first
 * read. Catalog lookups walk the catalog tree recursively down to its article leaves.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Calculation.Controller;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;
using Module = Cyravex.Business.SelectionTool.Model.Module;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;

public class ServiceWrapper
{
    /// <summary>
    /// Keyed by (deviceType, groupName). Tuple equality compares by value, so equal pairs hit the
    /// same entry. Only GetArticleGroupMembers fills this cache, and it does so while holding a
    /// lock on it.
    /// </summary>
    private readonly Dictionary<Tuple<string, string>, List<string>> _articleGroupMembersCache
        = new();

    /// <summary>
    /// Holds accessory mlfbs per article, including empty results for invalid readers, so a
    /// repeated lookup skips the accessory type service.
    /// </summary>
    private readonly Dictionary<string, IEnumerable<string>> _availableAccessoriesForMlfb = new();
    /// <summary>
    /// A value of -1 means not yet computed. The S71200SlotPositionOfCpuSlot getter replaces it on
    /// first access.
    /// </summary>
    private int _s71200SlotPositionOfCpuSlot = -1;

    public ServiceWrapper(IProductService productService, ITextAppComponent textAppComponent, ILocaleAppComponent localeAppComponent,
        ISolutionGraph solutionGraph, IAccessoryTypeService accessoryTypeService, IConfigurationWizardService configurationWizardService, IMlfbSearchService mlfbSearchService, IIpcService ipcService, IStatisticsService statisticsService, IGroupService groupService, IProductApplicationService productApplicationService, IStateMachineClientBusiness stateMachineClientBusiness, IUserSelectionService userSelectionService,
        IChangeTrackingService changeTrackingService,
        ICommercialService commercialService,
        IInfoWaitingPopUpService infoWaitingPopUpService,
        IDialogService dialogService,
        IPopupService popupService,
        IDeviceFactoryService deviceFactoryService)
    {
        SolutionGraph = solutionGraph;
        AccessoryTypeService = accessoryTypeService;
        ConfigurationWizardService = configurationWizardService;
        MlfbSearchService = mlfbSearchService;
        ProductService = productService;
        TextAppComponent = textAppComponent;
        LocaleAppComponent = localeAppComponent;
        IpcService = ipcService;
        StatisticsService = statisticsService;
        GroupService = groupService;
        ProductApplicationService = productApplicationService;
        StateMachineClientBusiness = stateMachineClientBusiness;
        UserSelectionService = userSelectionService;
        ChangeTrackingService = changeTrackingService;
        CommercialService = commercialService;
        InfoWaitingPopUpService = infoWaitingPopUpService;
        DialogService = dialogService;
        PopupService = popupService;
        DeviceFactoryService = deviceFactoryService;
    }

    public IAccessoryTypeService AccessoryTypeService { get; }
    public IChangeTrackingService ChangeTrackingService { get; }
    public ICommercialService CommercialService { get; }
    public IConfigurationWizardService ConfigurationWizardService { get; }
    /// <summary>
    /// Read on every access, so a culture change in LocaleAppComponent affects later
    /// GetDeviceTypeText calls.
    /// </summary>
    public CultureInfo CurrentCulture => LocaleAppComponent.CurrentCulture;
    public IDeviceFactoryService DeviceFactoryService { get; }
    public IDialogService DialogService { get; }
    public IPopupService PopupService { get; }
    public ISolutionGraph SolutionGraph { get; }
    public IGroupService GroupService { get; }
    public IInfoWaitingPopUpService InfoWaitingPopUpService { get; }
    public IIpcService IpcService { get; }
    public ILocaleAppComponent LocaleAppComponent { get; }
    public IMlfbSearchService MlfbSearchService { get; }

    public IProductApplicationService ProductApplicationService { get; }

    public IProductService ProductService { get; }

    /// <summary>
    /// Takes the first mlfb of the sorted S7_1200 "Cpu" group and reads the rack position from its
    /// first slot assignment. The result is stored in the field. Either First call throws if the
    /// group or the assignments are empty.
    /// </summary>
    public int S71200SlotPositionOfCpuSlot
    {
        get
        {
            if (_s71200SlotPositionOfCpuSlot == -1)
            {
                var cpu = GetArticleGroupMembers("S7_1200", "Cpu").First();
                _s71200SlotPositionOfCpuSlot = ProductService.GetSlotAssignment(cpu).First().SlotPositionInRack;
            }

            return _s71200SlotPositionOfCpuSlot;
        }
    }

    public IStateMachineClientBusiness StateMachineClientBusiness { get; }

    public IStatisticsService StatisticsService { get; }

    public ITextAppComponent TextAppComponent { get; }

    public IUserSelectionService UserSelectionService { get; }

    /// <summary>
    /// Unknown device types, including null, reach the default case and yield a null value in bits
    /// instead of throwing.
    /// </summary>
    public ValueWithUnit CalculateAddressSpaceAnalogInput(Module module, string deviceType)
    {
        switch (deviceType)
        {
            case "S7_1200":
                return AddressSpaceHelperS71200.AnalogInput(ProductService, module);
            case "S7_1500":
                return AddressSpaceHelperS71500.AnalogInput(ProductService, module);
            case "ET200_MP":
                return AddressSpaceHelperEt200Mp.AnalogInput(ProductService, module);
            case "ET200_SP":
                // ET200_SP has no separate analog variant, so the normal-module input helper
                // serves both analog and digital input.
                return AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
            default:
                return ValueWithUnit.CreateNull(Unit.Bit);
        }
    }

    /// <summary>
    /// Uses the same device-type dispatch and null-in-bits default as the analog input calculation,
    /// here with the output helpers.
    /// </summary>
    public ValueWithUnit CalculateAddressSpaceAnalogOutput(Module module, string deviceType)
    {
        switch (deviceType)
        {
            case "S7_1200":
                return AddressSpaceHelperS71200.AnalogOutput(ProductService, module);
            case "S7_1500":
                return AddressSpaceHelperS71500.AnalogOutput(ProductService, module);
            case "ET200_MP":
                return AddressSpaceHelperEt200Mp.AnalogOutput(ProductService, module);
            case "ET200_SP":
                return AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
            default:
                return ValueWithUnit.CreateNull(Unit.Bit);
        }
    }

    public ValueWithUnit CalculateAddressSpaceDigitalInput(Module module, string deviceType)
    {
        switch (deviceType)
        {
            case "S7_1200":
                return AddressSpaceHelperS71200.DigitalInput(ProductService, module);
            case "S7_1500":
                return AddressSpaceHelperS71500.DigitalInput(ProductService, module);
            case "ET200_MP":
                return AddressSpaceHelperEt200Mp.DigitalInput(ProductService, module);
            case "ET200_SP":
                return AddressSpaceHelperEt200Sp.NormalModuleInput(ProductService, module);
            default:
                return ValueWithUnit.CreateNull(Unit.Bit);
        }
    }

    public ValueWithUnit CalculateAddressSpaceDigitalOutput(Module module, string deviceType)
    {
        switch (deviceType)
        {
            case "S7_1200":
                return AddressSpaceHelperS71200.DigitalOutput(ProductService, module);
            case "S7_1500":
                return AddressSpaceHelperS71500.DigitalOutput(ProductService, module);
            case "ET200_MP":
                return AddressSpaceHelperEt200Mp.DigitalOutput(ProductService, module);
            case "ET200_SP":
                return AddressSpaceHelperEt200Sp.NormalModuleOutput(ProductService, module);
            default:
                return ValueWithUnit.CreateNull(Unit.Bit);
        }
    }

    /// <summary>
    /// Technology modules are handled by one helper that receives the device type and does the
    /// dispatch itself.
    /// </summary>
    public ValueWithUnit CalculateAddressSpaceTechnologyInput(Module module, string deviceType)
    {
        return CalculationHelper.CalculateAddressSpaceTechnologyModuleInput(
            deviceType,
            module,
            ProductService);
    }

    public ValueWithUnit CalculateAddressSpaceTechnologyOutput(Module module, string deviceType)
    {
        return CalculationHelper.CalculateAddressSpaceTechnologyModuleOutput(
            deviceType,
            module,
            ProductService);
    }

    /// <summary>
    /// When the module needs an aux terminal, only base units that support one are returned, and
    /// that result may be empty. Otherwise base units without an aux terminal are preferred,
    /// falling back to those with one. Example: {A with aux, B without} and no need gives [B]; {A
    /// with aux} alone gives [A].
    /// </summary>
    public IEnumerable<string> FilterByAuxTerminal(IEnumerable<string> baseUnitMlfbs, string moduleMlfb, string connectionType)
    {
        var needsAux = NeedsAux(moduleMlfb, connectionType);
        // Materialized once so the two Where passes do not enumerate the source twice. An input
        // that is already an IList is reused as is.
        var filteredBaseUnits = baseUnitMlfbs as IList<string> ?? baseUnitMlfbs.ToList();
        // Deferred: SupportsAuxTerminal runs per item only when the result is enumerated.
        var withAuxTerminal = filteredBaseUnits.Where(SupportsAuxTerminal);

        if (needsAux)
        {
            return withAuxTerminal;
        }

        var baseUnitsWithoutAuxTerminal = filteredBaseUnits.Where(mlfb => !SupportsAuxTerminal(mlfb)).ToList();
        // The fallback keeps the selection from ending up empty just because every candidate has
        // the feature.
        return baseUnitsWithoutAuxTerminal.Any() ? baseUnitsWithoutAuxTerminal : withAuxTerminal;
    }

    /// <summary>
    /// Uses the same prefer-or-fallback rule as FilterByAuxTerminal, with the infeed property as
    /// the feature and the caller deciding the need.
    /// </summary>
    public IEnumerable<string> FilterByInfeed(IEnumerable<string> mlfbs, bool needsInfeed)
    {
        var filteredMlfbs = mlfbs as IList<string> ?? mlfbs.ToList();
        var withInfeed = filteredMlfbs.Where(SupportsInfeed);

        if (needsInfeed)
        {
            return withInfeed;
        }

        var baseUnitsWithoutInfeed = filteredMlfbs.Where(mlfb => !SupportsInfeed(mlfb)).ToList();
        return baseUnitsWithoutInfeed.Any() ? baseUnitsWithoutInfeed : withInfeed;
    }

    /// <summary>
    /// Keeps only MotorStarterBaseUnit members and then demands an exact match on both features: a
    /// true flag requires the feature and a false flag excludes it. Example: needsInfeed24V true
    /// with needsInfeed500V false keeps units with infeed but not in WithInfeed500V. Unlike the
    /// other filters there is no fallback, so the result can be empty.
    /// </summary>
    public IEnumerable<string> FilterByInfeedMotorstarter(IEnumerable<string> mlfbs, bool needsInfeed24V, bool needsInfeed500V)
    {
        var motorStarterBaseUnits = (mlfbs as IList<string> ?? mlfbs.ToList()).Where(mlfb => this.IsMemberOfArticleGroup(mlfb, "MotorStarterBaseUnit"));

        if (needsInfeed24V && needsInfeed500V)
        {
            return motorStarterBaseUnits.Where(baseUnit => this.SupportsInfeed(baseUnit) && this.SupportsInfeed500V(baseUnit));
        }

        if (needsInfeed24V)
        {
            return motorStarterBaseUnits.Where(baseUnit => this.SupportsInfeed(baseUnit) && !this.SupportsInfeed500V(baseUnit));
        }

        if (needsInfeed500V)
        {
            return motorStarterBaseUnits.Where(baseUnit => !this.SupportsInfeed(baseUnit) && this.SupportsInfeed500V(baseUnit));
        }

        return motorStarterBaseUnits.Where(baseUnit => !this.SupportsInfeed(baseUnit) && !this.SupportsInfeed500V(baseUnit));
    }

    /// <summary>
    /// Uses the same prefer-or-fallback rule as FilterByAuxTerminal, applied to the
    /// TemperatureCapture property.
    /// </summary>
    public IEnumerable<string> FilterByTemperatureCapture(IEnumerable<string> mlfbs, bool needsTemperatureCapture)
    {
        var filteredMlfbs = mlfbs as IList<string> ?? mlfbs.ToList();
        var withTemperatureCapture = filteredMlfbs.Where(SupportsTemperatureCapture);

        if (needsTemperatureCapture)
        {
            return withTemperatureCapture;
        }

        var baseUnitsWithoutInfeed = filteredMlfbs.Where(mlfb => !SupportsTemperatureCapture(mlfb)).ToList();
        return baseUnitsWithoutInfeed.Any() ? baseUnitsWithoutInfeed : withTemperatureCapture;
    }

    public IEnumerable<string> GetArticleDeviceTypes(string mlfb)
    {
        return ProductService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.Use);
    }

    /// <summary>
    /// Filters the group's members through the three MlfbFilterHelper exclusions, sorts them with
    /// the default string comparer and caches the list per key. Later callers get the same List
    /// instance. The lock is held during the service calls, so concurrent first lookups run one
    /// after another.
    /// </summary>
    public IEnumerable<string> GetArticleGroupMembers(string deviceType, string groupName)
    {
        lock (_articleGroupMembersCache)
        {
            var key = Tuple.Create(deviceType, groupName);
            if (_articleGroupMembersCache.ContainsKey(key))
            {
                return _articleGroupMembersCache[key];
            }

            var membersAllowed =
                ProductService.GetArticleGroupMembers(deviceType, EditionsFilterMode.Use, groupName);
            var membersWithoutBaseOn =
                MlfbFilterHelper.ExceptBaseOn(ProductService, membersAllowed);
            var membersWithoutForeign =
                MlfbFilterHelper.ExceptForeignProduct(ProductService, membersWithoutBaseOn);
            var members =
                MlfbFilterHelper.ExceptSiplusRicArticles(ProductService, membersWithoutForeign).OrderBy(mlfb => mlfb).ToList();

            _articleGroupMembersCache.Add(key, members);

            return members;
        }
    }

    /// <summary>
    /// Builds a synthetic root item for the catalog at position "0" and gathers every article below
    /// it. The mlfbs are produced lazily, so the catalog is queried only when the result is
    /// enumerated.
    /// </summary>
    public IEnumerable<string> GetArticlesInCatalog(string catalogId)
    {
        var parentArticle = new CatalogItem(catalogId, string.Empty, null, null, null, true)
        {
            Position = "0"
        };

        var articles = GetChildArticles(catalogId, parentArticle);

        return articles.Select(p => p.Mlfb);
    }

    public string GetArticleType(string mlfb)
    {
        return ProductService.GetArticleType(mlfb);
    }

    /// <summary>
    /// Results are cached per mlfb, including the empty result for an invalid accessory reader. The
    /// lock makes the check-then-add step atomic.
    /// </summary>
    public IEnumerable<string> GetAvailableAccessories(string mlfb)
    {
        lock (_availableAccessoriesForMlfb)
        {
            if (_availableAccessoriesForMlfb.ContainsKey(mlfb))
            {
                return _availableAccessoriesForMlfb[mlfb];
            }

            var accessoryTypeReader = AccessoryTypeService.GetAccessoryTypeReader(mlfb);
            if (accessoryTypeReader.IsValid)
            {
                // Stores the sorted query itself, so the sort runs each time a caller enumerates
                // the cached value.
                _availableAccessoriesForMlfb.Add(mlfb, accessoryTypeReader.GetArticles().Select(acc => acc.Mlfb).OrderBy(accessoryMlfb => accessoryMlfb));
            }
            else
            {
                _availableAccessoriesForMlfb.Add(mlfb, Enumerable.Empty<string>());
            }


            return _availableAccessoriesForMlfb[mlfb];
        }
    }

    /// <summary>
    /// Not cached, because the result depends on the selector, which picks one article per
    /// accessory option. An invalid reader yields an empty sequence.
    /// </summary>
    public IEnumerable<string> GetAvailableAccessories(string mlfb, Func<IEnumerable<IArticle>, IArticle> selector)
    {
        var accessoryTypeReader = AccessoryTypeService.GetAccessoryTypeReader(mlfb);

        if (accessoryTypeReader.IsValid)
        {
            return accessoryTypeReader.GetArticlePerOption(selector).Select(acc => acc.Mlfb).OrderBy(accessoryMlfb => accessoryMlfb);
        }

        return Enumerable.Empty<string>();
    }

    public bool GetBoolPropertyValue(string mlfb, string propertyName)
    {
        return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsBool();
    }

    /// <summary>
    /// Depth-first walk: article items are yielded, and any other item is expanded by querying the
    /// catalog again with that item as parent. Catalog order is kept within each level.
    /// </summary>
    private IEnumerable<CatalogItem> GetChildArticles(string catalogId, CatalogItem parentItem)
    {
        var catalog = ProductService.GetCatalog(catalogId, parentItem);
        foreach (var item in catalog)
        {
            if (item.IsArticle)
            {
                yield return item;
            }
            else
            {
                foreach (var article in GetChildArticles(catalogId, item))
                {
                    yield return article;
                }
            }
        }
    }

    public string GetDeviceTypeText(string deviceType)
    {
        return ProductService.GetTextShort(deviceType, CurrentCulture);
    }

    public double GetDoublePropertyValue(string mlfb, string propertyName)
    {
        return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsDouble();
    }

    public int GetIntPropertyValue(string mlfb, string propertyName)
    {
        return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsInt();
    }

    /// <summary>
    /// Returns the first ConnectionBox article, or null when there is none.
    /// </summary>
    public string GetMobilePanel2NdConnectionBoxArticle()
    {
        return ProductService.GetArticlesForDeviceType("ConnectionBox", false, EditionsFilterMode.Use, false).FirstOrDefault();
    }

    public string GetProgramText(string textId)
    {
        // The cast throws InvalidCastException if the text component does not implement
        // ITextProvider<string>.
        return ((ITextProvider<string>)TextAppComponent).GetText(textId);
    }

    public string GetStringPropertyValue(string mlfb, string propertyName)
    {
        return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsString();
    }

    public bool HasProperty(string mlfb, string propertyName)
    {
        // A property counts as present whenever its value is not null, whatever its type.
        return !ProductService.GetArticlePropertyValue(mlfb, propertyName).IsNull;
    }
    public bool IsAssignedToDeviceType(string mlfb, string deviceType)
    {
        // Compares device type ids with ordinal, case-sensitive string equality.
        return this.ProductService.GetDeviceTypeIdsForArticle(mlfb, EditionsFilterMode.Use).Any(dt => dt == deviceType);
    }

    /// <summary>
    /// Membership in either of the two groups is enough.
    /// </summary>
    public bool IsCommunicationProcessor(string mlfb)
    {
        return this.IsMemberOfArticleGroup(mlfb, "CommunicationProcessor") ||
               this.IsMemberOfArticleGroup(mlfb, "CMforMaxCount");
    }

    public bool IsFailsafe(string mlfb)
    {
        return this.GetArticlePropertyValue(mlfb, "IsFailsafe").AsBool();
    }

    public bool IsMemberOfAnyArticleGroup(string mlfb, IEnumerable<string> allowedArticleGroups)
    {
        return allowedArticleGroups.Any(articleGroup => this.IsMemberOfArticleGroup(mlfb, articleGroup));
    }

    public bool IsMemberOfArticleGroup(string mlfb, string groupName)
    {
        return ProductService.IsMemberOfArticleGroup(mlfb, groupName);
    }

    public Cyravex.Shared.Units.ValueWithUnit GetArticlePropertyValue(string mlfb, string propertyName)
    {
        return ProductService.GetArticlePropertyValue(mlfb, propertyName);
    }

    public bool IsMotorStarter(string mlfb)
    {
        return IsMemberOfArticleGroup(mlfb, "MotorStarter");
    }

    /// <summary>
    /// The explicit "No" and "Yes" settings decide first. Otherwise a module without
    /// ConductorConnectionsMax never needs aux. A maximum of 4 needs aux only for a 4-wire
    /// connection, and any other maximum needs it only for 3-wire. Example: maximum 2 with 3-wire
    /// gives true, and maximum 4 with 3-wire gives false.
    /// </summary>
    private bool NeedsAux(string moduleMlfb, string connectionType)
    {
        if (connectionType == "PlantConfigurator.Aux.No")
        {
            return false;
        }

        if (connectionType == "PlantConfigurator.Aux.Yes")
        {
            return true;
        }

        if (!HasProperty(moduleMlfb, "ConductorConnectionsMax"))
        {
            return false;
        }

        if (GetIntPropertyValue(moduleMlfb, "ConductorConnectionsMax") == 4)
        {
            return connectionType == "PlantConfigurator.ConnectionTypes.ConnectionType4Wire";
        }

        return connectionType == "PlantConfigurator.ConnectionTypes.ConnectionType3Wire";
    }

    public bool SupportsAuxTerminal(string mlfb)
    {
        return GetBoolPropertyValue(mlfb, "AuxTerminal");
    }

    public bool SupportsInfeed(string mlfb)
    {
        // A case-sensitive exact match against "Mit", so any other value or a missing value counts
        // as no infeed.
        return GetStringPropertyValue(mlfb, "Einspeisung") ==
                "Mit";
    }

    public bool SupportsInfeed500V(string mlfb)
    {
        return this.IsMemberOfArticleGroup(mlfb, "WithInfeed500V");
    }

    public bool SupportsNetworkType(string mlfb, string networkType)
    {
        // True if any network interface of the article has the given network type; the ports in
        // each pair are ignored.
        return ProductService.GetNetworkInterfacesWithNetworkPorts(mlfb).Select(pair => pair.Key.NetworkType).Contains(networkType);
    }

    public bool SupportsProfibusMaster(string mlfb, string deviceType)
    {
        // Looks only at Profibus interfaces and reads their properties for the given device type.
        // An unset RunningModeMaster counts as not master.
        return ProductService.GetNetworkInterfacesWithNetworkPorts(mlfb).Select(pair => pair.Key)
                                .Where(ni => ni.NetworkType == "Profibus")
                                .Select(ni => ProductService.GetNetworkInterfaceProperties(mlfb, ni, deviceType))
                                .Any(np => np.RunningModeMaster.HasValue && np.RunningModeMaster.Value);
    }

    private bool SupportsTemperatureCapture(string mlfb)
    {
        return GetBoolPropertyValue(mlfb, "TemperatureCapture");
    }

    public bool IsFailsafe1200Cpu(string mlfb)
    {
        // The checks short-circuit in order, so the device type and failsafe property are read
        // only for members of the Cpu group.
        return this.IsMemberOfArticleGroup(mlfb, "Cpu") &&
               this.ProductService.IsMemberOfDeviceType(mlfb, "S7_1200") && this.IsFailsafe(mlfb);
    }
}
