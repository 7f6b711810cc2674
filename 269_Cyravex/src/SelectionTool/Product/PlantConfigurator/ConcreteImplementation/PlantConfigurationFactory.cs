/*
 * Builds the option graph behind the plant configurator and supplies the hooks the user-selection
 * engine calls on it. CreateRootGraph lays out a root composition with ten pages of options and
 * lists. When a list gains an element, InitializeListElement fills it with options and
 * CreateNewListElementViewModel picks its view model; both dispatch on the parent list's name and
 * hand anything under an AsiUnits node to the ASI configurator factory. The Clear overrides reset
 * options to defaults by name, and TriggeredActions yields the action objects, including the ASI
 * factory's. Option and list names are the keys linking these paths, so a renamed option must be
 * renamed in every switch that matches it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Core;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Graph.Algorithms;
using Cyravex.Messaging;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;
using Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions;
using CpuImPanel = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImPanel;
using CpuImPanelPanelType = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImPanelPanelType;
using CpuImPanelProductCategory = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImPanelProductCategory;
using DecentralModulesConnectionTypes = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesConnectionTypes;
using DecentralModulesFrontPlugVisibility = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesFrontPlugVisibility;
using DecentralModulesInsideModuleTypes = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesInsideModuleTypes;
using DecentralModulesInsideMlfbs = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesInsideMlfbs;
using DecentralModulesInsideNoProfinetIrtSupport = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesInsideNoProfinetIrtSupport;
using DecentralModulesMinLoadGroupsVisibility = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesMinLoadGroupsVisibility;
using DecentralModulesModuleDistances = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesModuleDistances;
using DecentralModulesOutsideModuleTypes = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesOutsideModuleTypes;
using DecentralModulesOutsideMlfbs = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesOutsideMlfbs;
using DecentralModulesTemperatureOptionVisibility = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesTemperatureOptionVisibility;
using ITriggeredAction = Cyravex.Talnedor.Base.UserSelection.Engine.Core.ITriggeredAction;
using SetAvailableModuleScopes = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SetAvailableModuleScopes;
using RemoveIncompatibleModules = Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.RemoveIncompatibleModules;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation;

/// <summary>
/// Serves as its own model initializer. The base ModelInitializer declares the Clear and
/// list-element hooks overridden here, and the ModelInitializer property returns this same
/// instance.
/// </summary>
internal class PlantConfigurationFactory : ModelInitializer, IUserSelectionConfiguratorFactory
{
    /// <summary>
    /// Of the injected services below, most are kept only to be passed to each new
    /// AsiUnitViewModel. The popup service and text provider also go to UnitViewModel, and the
    /// product service also goes to the ASI factory.
    /// </summary>
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly AsiSystemConfiguratorFactory _asiFactory;
    private readonly IProductService _productService;
    private readonly IAppSettings _appSettings;
    private readonly ITextProvider<string> _textProvider;
    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly IMessenger _messenger;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;
    private readonly IGroupService _groupService;
    private readonly ICatalogInfosService _catalogInfosService;
    private readonly IAccessoryTypeService _accessoryTypeService;
    private readonly IStatisticsService _statisticsService;
    private readonly IUserSelectionService _userSelectionService;
    private readonly IChangeTrackingService _changeTrackingService;
    private readonly IInfoWaitingPopUpService _waitingPopUpService;
    private readonly IDeviceFactoryService _deviceFactoryService;

    /// <summary>
    /// The ServiceWrapper is not stored; it is read here for the product service and captured by
    /// the triggered-action iterator. The host is used only to build the ASI factory.
    /// </summary>
    public PlantConfigurationFactory(ServiceWrapper service, IAsiConfiguratorHost host, IDialogService dialogService, IPopupService popupService, IAppSettings appSettings,
        ITextProvider<string> textProvider, ICommercialService commercialService, ITechnicalCompareService technicalCompareService, IMessenger messenger,
        ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness, IGroupService groupService, ICatalogInfosService catalogInfosService,
        IAccessoryTypeService accessoryTypeService, IStatisticsService statisticsService, IUserSelectionService userSelectionService, IChangeTrackingService changeTrackingService,
        IInfoWaitingPopUpService waitingPopUpService, IDeviceFactoryService deviceFactoryService)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        _productService = service.ProductService;
        // GetTriggeredActions is an iterator, so none of its body runs here. Its read of
        // _asiFactory therefore happens only on enumeration, after the assignment below. Each
        // enumeration reruns the body and builds fresh action instances.
        TriggeredActions = GetTriggeredActions(service);
        // Empty collection: this configurator contributes no article actions.
        ArticleActions = [];
        // The ASI sub-factory shares the product service and receives the host. It supplies ASI
        // triggered actions, element initialisation and view models for everything nested under
        // AsiUnits.
        _asiFactory = new AsiSystemConfiguratorFactory(_productService, host);
        _appSettings = appSettings;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _messenger = messenger;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _groupService = groupService;
        _catalogInfosService = catalogInfosService;
        _accessoryTypeService = accessoryTypeService;
        _statisticsService = statisticsService;
        _userSelectionService = userSelectionService;
        _changeTrackingService = changeTrackingService;
        _waitingPopUpService = waitingPopUpService;
        _deviceFactoryService = deviceFactoryService;
    }


    public IEnumerable<IArticleAction> ArticleActions { get; }
    /// <summary>
    /// Hands the engine this factory as the initializer, so engine calls to the Clear and
    /// InitializeListElement hooks land on the overrides below.
    /// </summary>
    public IModelInitializer ModelInitializer => this;
    public IEnumerable<ITriggeredAction> TriggeredActions { get; }

    /// <summary>
    /// Adds only the PanelMlfb string option. It is shared by the central modules page and every
    /// decentral unit, so both get an option with the same name.
    /// </summary>
    private void AddPanelOptions(IGraph model, UserSelectionConfiguratorComposition parent)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PanelMlfb", parent, this);
    }

    /// <summary>
    /// Adds the runtime licence option set to a parent. It is called for the CPU page, its
    /// SoftwareControllerRT sub-page and each IM element, so those option names occur once per
    /// parent. minNumberTagsValue becomes the lower bound of NumberTags: 0 by default, 1 for the
    /// software controller sub-page.
    /// </summary>
    public void AddRuntimeOptionOptionsToParent(IGraph model, UserSelectionConfiguratorComposition parent, int minNumberTagsValue = 0)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "OpcUaOption", parent, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ProDiagOption", parent, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "SimaticSafeKinematicsOption", parent, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SingleRuntimeLicenseOption", parent, this);
        // Because ClearOptionalInt resets unnamed int options to MinValue, a cleared NumberTags
        // goes back to whatever lower bound was given here.
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "NumberTags", parent, this, minNumberTagsValue, 9999);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ShowTagsNotification", parent, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "EnergySuiteOption", parent, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "NumberEnergyObjects", parent, this, 0, 9999);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SelectedDeliveryForm", parent, this);
    }

    /// <summary>
    /// Resets a boolean option by name alone. The same name on different pages or elements gets the
    /// same default.
    /// </summary>
    protected override void ClearOptionalBool(UserSelectionConfiguratorOptionalBool option)
    {
        switch (option.Name)
        {
            // These four options default to checked. They are EqualIms and EqualOutsideIms on the
            // CPU page, CreateLogicalNetwork on the network page, and AutoCreate on the power
            // supply page.
            case "EqualIms":
            case "EqualOutsideIms":
            case "CreateLogicalNetwork":
            case "AutoCreate":
                option.Value = true;
                break;
            // Every other boolean, such as Failsafe, Redundancy or Temperature, resets to
            // unchecked.
            default:
                option.Value = false;
                break;
        }
    }

    /// <summary>
    /// Resets an integer option by name. Only the width options get a fixed default; all others
    /// fall back to their own lower bound.
    /// </summary>
    protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option)
    {
        switch (option.Name)
        {
            // The system MaxWidth and each unit's UnitMaxWidth are both bounded 200 to 2000, so
            // 1500 lies within range for both.
            case "MaxWidth" or "UnitMaxWidth":
                option.Value = 1500;
                break;
            // Examples: Reserve and UnitReserve go to 0, BaseProfibusAddress and the licence
            // counts to 1, MinLoadGroups to 1, SignalCount and Count2 to 0.
            default:
                option.Value = option.MinValue;
                break;
        }
    }

    /// <summary>
    /// Resets a string option by name. Most options lose their value, but two names are handled
    /// differently.
    /// </summary>
    protected override void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
    {
        switch (option.Name)
        {
            // UnitName keeps its current value, so clearing a unit does not blank the name it was
            // given.
            case "UnitName":
                break;
            // The network base address is reset to a fixed default rather than emptied.
            case "BaseIpAddress":
                option.Value = "192.168.0.1";
                break;
            default:
                option.ClearValue();
                break;
        }
    }

    /// <summary>
    /// The list name AsiUnits is what IsAsiOption searches for. Renaming it would send nested ASI
    /// elements through the plant switches instead, where unknown list names throw.
    /// </summary>
    private void CreateAsInterfacePage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition asiPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "AsInterface", root);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "AsiUnits", asiPage, this);
    }

    /// <summary>
    /// Central modules are a single Modules list of module rows on the page itself, not grouped
    /// into units.
    /// </summary>
    private void CreateCentralModulesPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition unitPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "CentralModules", root);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "Modules", unitPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FrontPlug", unitPage, this);
        this.AddPanelOptions(model, unitPage);
    }

    /// <summary>
    /// The CPU/IM page holds two copies of the runtime option set. One sits directly on the page
    /// and one on the SoftwareControllerRT sub-composition, and the two differ only in the
    /// NumberTags lower bound.
    /// </summary>
    private void CreateCpuImPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition cpuPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "CpuIm", root);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Cpu", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "SoftwareController", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "DeliveryType", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "MemoryCard", cpuPage, this);
        AddRuntimeOptionOptionsToParent(model, cpuPage);
        var softwareControllerPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "SoftwareControllerRT", cpuPage);
        AddRuntimeOptionOptionsToParent(model, softwareControllerPage, minNumberTagsValue: 1);
        // EqualIms and EqualOutsideIms are added before the Ims and OutsideIms lists. Both reset
        // to true in ClearOptionalBool.
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "EqualIms", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "EqualOutsideIms", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "Ims", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "OutsideIms", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IpcDesignType", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Ipc", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Placement", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "CpuImPanelType", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ProductCategory", cpuPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Panel", cpuPage, this);
    }

    /// <summary>
    /// Called twice by CreateRootGraph, for the inside and outside decentral pages. Both pages
    /// therefore carry identically named children, including a Units list whose elements
    /// InitializeUnitOptions tells apart by page name.
    /// </summary>
    private void CreateDecentralModulesPage(IGraph model, UserSelectionConfiguratorComposition root, string pageName)
    {
        UserSelectionConfiguratorComposition unitPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, pageName, root);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "Units", unitPage, this);
        // MinLoadGroups is bounded 1 to 5 and resets to 1.
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MinLoadGroups", unitPage, this, 1, 5);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "FrontPlug", unitPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NoProfinetIrtSupport", unitPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "OptimizeBaseUnits", unitPage, this);
    }

    /// <summary>
    /// BaseProfibusAddress is bounded 1 to 125 and resets to 1. CreateLogicalNetwork resets to
    /// true.
    /// </summary>
    private void CreateNetworkPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition networkPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Network", root);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "CreateLogicalNetwork", networkPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "BaseIpAddress", networkPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "BaseProfibusAddress", networkPage, this, 1, 125);
    }

    /// <summary>
    /// Chooses the view model for a new list element from the list that contains it. Lists under an
    /// AsiUnits node go to the ASI factory; the rest are matched by name. The names must match
    /// those in InitializeListElement, since an element needs both options and a view model.
    /// </summary>
    public override ListElementViewModel CreateNewListElementViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorListElement listElementModel)
    {
        var parentList = core.GetParentList(listElementModel);

        // The ancestor search runs before the name switch. Lists nested inside an ASI unit may
        // reuse names handled below, but are still routed to the ASI factory.
        if (IsAsiOption(core.Model, parentList))
            return _asiFactory.CreateNewListElementViewModel(core, listElementModel);

        // Ims and OutsideIms share one view model type, as do the central Modules and per-unit
        // UnitModules lists.
        switch (parentList.Name)
        {
            case "Units":
                return new UnitViewModel(core, listElementModel, _popupService, _textProvider);
            case "Ims" or "OutsideIms":
                return new ImViewModel(core, listElementModel);
            case "UnitModules" or "Modules":
                return new ModuleRowViewModel(core, listElementModel);
            case "AsiUnits":
                return new AsiUnitViewModel(core, listElementModel, _productService, _dialogService, _popupService, _appSettings, _textProvider, _commercialService,
                    _technicalCompareService, _messenger, _solutionGraph, _stateMachineClientBusiness, _groupService, _catalogInfosService, _accessoryTypeService,
                    _statisticsService, _userSelectionService, _changeTrackingService, _waitingPopUpService, _deviceFactoryService);
            // Any list name not listed here fails loudly instead of returning null.
            default:
                throw new PlantConfiguratorException("Tried to create ViewModel for unknown list type.");
        }
    }

    /// <summary>
    /// AutoCreate on this page resets to true; Redundancy resets to false.
    /// </summary>
    private void CreatePowerSupplyPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "PowerSupply", root);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "NoIpcDisclaimer", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AutoCreate", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Redundancy", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InputVoltage", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConcurrencyFactor", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ProductLine", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Information", page, this);
    }

    /// <summary>
    /// The result page is an empty composition with no options, so the returned node is discarded.
    /// </summary>
    private static void CreateResultPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        _ = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Result", root);
    }

    /// <summary>
    /// Creates a new graph per call and fills it with the full page tree. Every call yields an
    /// independent model with the same structure.
    /// </summary>
    public IGraph CreateRootGraph()
    {
        var model = new GraphFactory().CreateGraph();
        // The flag is set before any node is added, so it is already in effect while the pages
        // below are built.
        model.RaiseAggregatesObjectChanged = true;
        UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "PlantConfiguration");
        // The system page comes first among the pages. InitializeUnitOptions later reads its
        // MaxWidth and Reserve options to seed every new unit.
        this.CreateSystemPage(model, root);
        this.CreateCentralModulesPage(model, root);
        this.CreateDecentralModulesPage(model, root, "DecentralModules");
        this.CreateDecentralModulesPage(model, root, "DecentralModulesOutside");
        this.CreateCpuImPage(model, root);
        this.CreateNetworkPage(model, root);
        this.CreatePowerSupplyPage(model, root);
        this.CreateSoftwarePage(model, root);
        this.CreateAsInterfacePage(model, root);
        CreateResultPage(model, root);
        return model;
    }

    /// <summary>
    /// Three sub-compositions, Step7, Step7Safety and WinCc, each with its own licence count
    /// bounded 1 to 999 that resets to 1.
    /// </summary>
    private void CreateSoftwarePage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition softwarePage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Software", root);
        UserSelectionConfiguratorComposition step7Page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Step7", softwarePage);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Step7AlreadyInUse", step7Page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7CurrentSoftware", step7Page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7CurrentEdition", step7Page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7CurrentVersion", step7Page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7DeliveryType", step7Page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7SusExisting", step7Page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "Step7LicenseCount", step7Page, this, 1, 999);
        UserSelectionConfiguratorComposition step7SafetyPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Step7Safety", softwarePage);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Step7SafetyAlreadyInUse", step7SafetyPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7SafetyCurrentVersion", step7SafetyPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Step7SafetyDeliveryType", step7SafetyPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "Step7SafetyLicenseCount", step7SafetyPage, this, 1, 999);
        UserSelectionConfiguratorComposition wincCPage = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "WinCc", softwarePage);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "WinCcSelectEngineeringSystem", wincCPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "WinCcAlreadyInUse", wincCPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "WinCcCurrentSoftware", wincCPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "WinCcCurrentVersion", wincCPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "WinCcCurrentEdition", wincCPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "WinCcDeliveryType", wincCPage, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "WinCcLicenseCount", wincCPage, this, 1, 999);
    }

    /// <summary>
    /// The system page holds the plant-wide choices. MaxWidth (200 to 2000, reset 1500) and Reserve
    /// (0 to 100, reset 0) are copied into each unit as it is created.
    /// </summary>
    private void CreateSystemPage(IGraph model, UserSelectionConfiguratorComposition root)
    {
        UserSelectionConfiguratorComposition page = UserSelectionConfiguratorCompositionHelper.AddComposition(model, "System", root);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Control", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Periphery", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PeripheryOutside", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "InformationDisclaimer", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "Communication", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "AsInterface", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Failsafe", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ChooseSoftware", page, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "MaxWidth", page, this, 200, 2000);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "Reserve", page, this, 0, 100);
    }

    /// <summary>
    /// Yields the triggered actions in a fixed sequence. Any consumer that takes them in order sees
    /// this order, with the ASI factory's actions spliced in just before the final action.
    /// </summary>
    private IEnumerable<ITriggeredAction> GetTriggeredActions(ServiceWrapper service)
    {
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.PopulateRootModel(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SystemCommunication(service);
        // This action receives the ModelInitializer property, that is, this factory.
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CreateDefaultUnit(service, ModelInitializer);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesOverrideUnitMaxWidth(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModulesOverrideUnitReserve(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.ShowBaseUnitOptimization(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CentralModulesFrontPlugVisibility(service);
        yield return new SetAvailableModuleScopes(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CentralModulesModuleTypes(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CentralModulesMlfbs(service);
        yield return new RemoveIncompatibleModules(service);
        yield return new DecentralModulesInsideModuleTypes(service);
        yield return new DecentralModulesOutsideModuleTypes(service);
        yield return new DecentralModulesInsideMlfbs(service);
        yield return new DecentralModulesInsideNoProfinetIrtSupport(service);
        yield return new DecentralModulesOutsideMlfbs(service);
        yield return new DecentralModulesModuleDistances(service);
        yield return new DecentralModulesConnectionTypes(service);
        yield return new DecentralModulesTemperatureOptionVisibility(service);
        yield return new DecentralModulesMinLoadGroupsVisibility(service);
        yield return new DecentralModulesFrontPlugVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.Count2OptionVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CentralModuleSelectionVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModuleInsideSelectionVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.DecentralModuleOutsideSelectionVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CreateDefaultUnitName(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SetUnitToConnectTo(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.ConnectToUnitVisibilityAndValues(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.HideUnitFactor(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.EnableAsInterfaceOption(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SetAsiCompositionToConnectTo(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.AsiCompositionToConnectToVisibilityAndValues(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImCpuMlfbs(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImSoftwareControllerMlfbs(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImSoftwareControllerIpcDesignType(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImMemoryCardMlfbs(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImIpcMlfbs(service);
        yield return new CpuImPanelPanelType(service);
        yield return new CpuImPanelProductCategory(service);
        yield return new CpuImPanel(service);
        // The two IM count actions receive this factory itself rather than only the service
        // wrapper.
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImImCount(service, this);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImOutsideImCount(service, this);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImImMlfbs(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImImMlfbsOutside(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImPeripheryMemoryCardMlfbs(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImOutsidePeripheryMemoryCardMlfbs(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.NetworkPageVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.PowerSupplyPageVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SoftwareStep7(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SoftwareStep7Safety(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SoftwareWinCc(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImPageVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImUnitNames(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImOutsideUnitNames(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.AsiPageVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SoftwarePageVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.ResultPageVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.MaxWidthOptionVisibility(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.MaxWidthEt200ProOption(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.PowerSupplyProductLineValues(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImRtSetDeliveryForm(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImRtShowRuntimeOptions(service);
        yield return new Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImRtShowEnergyRuntimeOptions(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImRtShowDeliverForm(service);
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.CpuImRtShowTagsNotification(service);
        yield return new Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SimaticSafeKinematicsS71500TriggeredAction(service);
        yield return new Cyravex.Talnedor.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.SimaticSafeKinematicsEt200SpTriggeredAction(service);

        // Reads _asiFactory, which is safe only because the iterator body runs after the
        // constructor has assigned the field.
        foreach (ITriggeredAction triggeredAction in _asiFactory.GetTriggeredActions())
        {
            yield return triggeredAction;
        }

        // PowerSupplyNoIpcDisclaimer is yielded after every ASI action, making it the last item of
        // the sequence.
        yield return new Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions.PowerSupplyNoIpcDisclaimer(service);
    }

    /// <summary>
    /// Adds the name and connect-to options on the plant side, then lets the ASI factory add its
    /// own options and lists to the same element.
    /// </summary>
    private void InitializeAsiUnit(IGraph model, UserSelectionConfiguratorListElement unit)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiUnitName", unit, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "AsiUnitToConnectTo", unit, this);
        _asiFactory.InitializeUnit(model, unit);
    }

    /// <summary>
    /// Each IM element gets its MLFB and memory card options plus a full runtime option set with a
    /// NumberTags lower bound of 0.
    /// </summary>
    private void InitializeIm(IGraph model, UserSelectionConfiguratorComposition im)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ImMlfb", im, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "PeripheryMemoryCard", im, this);
        AddRuntimeOptionOptionsToParent(model, im);
    }

    /// <summary>
    /// Fills a newly created list element with options. It uses the same ASI ancestor check and
    /// list-name dispatch as CreateNewListElementViewModel.
    /// </summary>
    public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list, UserSelectionConfiguratorListElement element)
    {
        // Elements of lists nested under an AsiUnits node are initialised entirely by the ASI
        // factory and skip the name switch.
        if (IsAsiOption(model, list))
        {
            _asiFactory.InitializeListElement(model, list, element);
            return;
        }

        switch (list.Name)
        {
            case "Units":
                InitializeUnit(model, element);
                return;
            case "Ims" or "OutsideIms":
                InitializeIm(model, element);
                return;
            case "UnitModules" or "Modules":
                InitializeModuleRow(model, element);
                return;
            case "AsiUnits":
                InitializeAsiUnit(model, element);
                return;
            // An unknown list name throws instead of leaving the element without options.
            default:
                throw new PlantConfiguratorException("Tried to create list node for unknown list type.");
        }
    }

    /// <summary>
    /// Used for rows of both the central Modules list and each unit's UnitModules list. SignalCount
    /// and Count2 are bounded 0 to 9999 and reset to 0.
    /// </summary>
    private void InitializeModuleRow(IGraph model, UserSelectionConfiguratorComposition moduleRow)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ModuleScope", moduleRow, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "IoType", moduleRow, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ModuleMlfb", moduleRow, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "SignalCount", moduleRow, this, 0, 9999);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "Count2", moduleRow, this, 0, 9999);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "ConnectionType", moduleRow, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "Temperature", moduleRow, this);
    }

    /// <summary>
    /// Creates the unit's options and its nested UnitModules list first. InitializeUnitOptions must
    /// come last because it looks up options added here.
    /// </summary>
    private void InitializeUnit(IGraph model, UserSelectionConfiguratorListElement unit)
    {
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitName", unit, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitFactor", unit, this, 1, 100);
        UserSelectionConfiguratorCompositionHelper.AddList(model, "UnitModules", unit, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitMaxWidth", unit, this, 200, 2000);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitModuleDistance", unit, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, "UnitReserve", unit, this, 0, 100);
        UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, "ConnectToUnit", unit, this);
        UserSelectionConfiguratorCompositionHelper.AddOptionString(model, "UnitToConnectTo", unit, this);
        this.AddPanelOptions(model, unit);
        // If this runs before the options above exist, the lookups inside InitializeUnitOptions
        // have nothing to find.
        InitializeUnitOptions(model, unit);
    }

    /// <summary>
    /// Sets the visibility of the connect-to options from the unit's page and seeds width and
    /// reserve from the system page.
    /// </summary>
    private static void InitializeUnitOptions(IGraph model, UserSelectionConfiguratorListElement unit)
    {
        // Units exist only on the two decentral pages. Units inside hide ConnectToUnit and
        // UnitToConnectTo; units on DecentralModulesOutside keep them visible.
        var isDecentral = model.GetPageOfUnit(unit).Name == "DecentralModules";
        UserSelectionConfiguratorOptionalInt maxWidthOption = model.GetUnitMaxWidthOption(unit);

        model.GetConnectToUnitOption(unit).Visible = !isDecentral;
        model.GetUnitToConnectToOption(unit).Visible = !isDecentral;
        // The unit width and reserve are copied from the system values at creation, for example
        // MaxWidth 1500 gives UnitMaxWidth 1500. This method does not keep them in step with later
        // changes to the system options.
        maxWidthOption.Value = model.GetSystemMaxWidth();
        model.GetUnitReserveOption(unit).Value = model.GetSystemReserve();
    }

    /// <summary>
    /// Walks the graph breadth-first along incoming edges from the given node. It returns true if
    /// any business object reached is named AsiUnits, so lists at any depth below the ASI units
    /// list count as ASI.
    /// </summary>
    private static bool IsAsiOption(IGraph model, INode node)
    {
        return Search<IGraph, INode, IEdge>.BreathFirst.IncomingNodes(model, node).OfType<UserSelectionConfiguratorBusinessObject>().Any(n => n.Name == "AsiUnits");
    }
}
