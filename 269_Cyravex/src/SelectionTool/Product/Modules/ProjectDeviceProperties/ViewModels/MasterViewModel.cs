/*
 * View model for the project/device properties module. On Refresh it resolves the current device
 * from the state machine's selection and decides which navigation targets to offer. It then
 * bundles those flags, a property-filter callback and services into PropertiesPresenterMetaInfos,
 * has a factory build a new presenter, refreshes it and publishes it. The filter callback looks up
 * the device family and picks a property filter by device type name. Reset and Dispose dispose the
 * presenter. Dispose also clears the state machine reference, so device lookups must not run after
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Cyravex.Business.SelectionTool.States;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Business.Filters.DevicePropertiesFilter;
using Cyravex.Text;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;
using IDevicePropertiesStrategyRepository = Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies.IDevicePropertiesStrategyRepository;

namespace Cyravex.SelectionTool.Product.Modules.ProjectDeviceProperties.ViewModels;

public class MasterViewModel : ModuleViewModelBase
{
    /// <summary>
    /// This name is passed to the base constructor as the module name.
    /// </summary>
    public const string ApplikationModuleName = "ProjectDeviceProperties";
    /// <summary>
    /// These services are either forwarded to the presenter factory in Refresh or used for device
    /// and module lookups. None are reassigned after construction.
    /// </summary>
    private readonly IDialogService _dialogService;
    private readonly IPopupService _popupService;
    private readonly ITextProvider<string> _textProvider;

    private readonly ICommercialService _commercialService;
    private readonly ITechnicalCompareService _technicalCompareService;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;
    private readonly IEquipmentIdentifierService _equipmentIdentifierService;
    private readonly IProductApplicationService _productApplicationService;
    private readonly ITextAppComponent _textAppComponent;
    private readonly IEditionsService _editionsService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IKeyboardService _keyboardService;
    private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;
    private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;
    private readonly IPluginRepository _pluginRepository;
    private readonly IDevicePropertyFilterFactory _devicePropertyFilterFactory;

    /// <summary>
    /// This field is not readonly because Dispose sets it to null. It is handed to the presenter
    /// through the meta infos on every Refresh.
    /// </summary>
    private IStateMachineClientBusiness _stateMachineClientBusiness;

    /// <summary>
    /// The constructor only stores its dependencies. The base receives null for its second
    /// argument, and the null-forgiving operator only silences the nullable warning.
    /// </summary>
    public MasterViewModel(Base.Windows.Prism.Dialogs.IDialogService dialogService, Windows.Prism.Popup.IPopupService popupService, ITextProvider<string> textProvider, ICommercialService commercialService,
                               ITechnicalCompareService technicalCompareService, ISolutionGraph solutionGraph, IStateMachineClientBusiness stateMachineClientBusiness,
                               IProductService productService, IEquipmentIdentifierService equipmentIdentifierService, IProductApplicationService productApplicationService,
                               ITextAppComponent textAppComponent, IEditionsService editionsService, ILocaleAppComponent localeAppComponent, IKeyboardService keyboardService,
                               IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository, IPluginDeviceAnalyzer pluginDeviceAnalyzer, IPluginRepository pluginRepository,
                               IDevicePropertyFilterFactory devicePropertyFilterFactory)
        : base(ApplikationModuleName, null!)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _solutionGraph = solutionGraph;

        _stateMachineClientBusiness = stateMachineClientBusiness;

        _productService = productService;
        _equipmentIdentifierService = equipmentIdentifierService;
        _productApplicationService = productApplicationService;

        _textAppComponent = textAppComponent;
        _editionsService = editionsService;
        _localeAppComponent = localeAppComponent;
        _keyboardService = keyboardService;

        _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
        _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
        _pluginRepository = pluginRepository;
        _devicePropertyFilterFactory = devicePropertyFilterFactory;
    }

    /// <summary>
    /// The flag is true from construction and during each Refresh until the new presenter has been
    /// published.
    /// </summary>
    private bool _isAppModuleUndefined = true;

    public bool IsAppModuleUndefine
    {
        get => _isAppModuleUndefined;
        set
        {
            _isAppModuleUndefined = value;
            // The notification uses the property's own name, so bindings track IsAppModuleUndefine
            // rather than the field.
            OnPropertyChanged(nameof(IsAppModuleUndefine));
        }
    }

    /// <summary>
    /// A new presenter is assigned on every Refresh. Reset and Dispose dispose it and set it to
    /// null.
    /// </summary>
    public IPropertiesPresenter ProjectDeviceProperties { get; private set; }

    public override void Dispose()
    {
        base.Dispose();

        // The base is disposed first. Then the state reference is dropped and the presenter is
        // disposed and cleared.
        _stateMachineClientBusiness = null;
        ProjectDeviceProperties?.Dispose();
        ProjectDeviceProperties = null;
    }

    /// <summary>
    /// Resolves the device in three steps. A DevicesSelectedState gives its Device directly.
    /// Otherwise the first Device among SelectedObjects is used, and failing that the parent Device
    /// of the first selected object. For example, a selection holding only a non-device object
    /// under some device yields that device through GetParent.
    /// </summary>
    private Device GetCurrentDevice()
    {
        // The as-cast gives null for any state that is not a SelectionState, and the method then
        // returns null.
        var state = _stateMachineClientBusiness.GetCurrentState() as SelectionState;

        if (state is null)
        {
            return null;
        }

        // This check must come before reading SelectedObjects, because a devices-selected state is
        // answered from its Device property alone.
        if (state is DevicesSelectedState stateDevices)
        {
            return stateDevices.Device;
        }

        // With no selected objects there is no parent, and null is returned.
        return state.SelectedObjects.OfType<Device>().FirstOrDefault()
            ?? _solutionGraph.GetParent<Device>(state.SelectedObjects.FirstOrDefault());
    }

    /// <summary>
    /// Resolves the device from the current state each time it runs, so its result follows later
    /// selection changes. A missing device gives null, not an empty list.
    /// </summary>
    private IList<PropertyGridItem> GetFilteredPropertyItems()
    {
        var currentDevice = GetCurrentDevice();

        if (currentDevice is null)
        {
            return null;
        }

        // The family is looked up once. It feeds both the DeviceType, whose Name selects the
        // filter, and the filter call itself.
        var deviceFamily = _productService.GetDeviceFamily(currentDevice.DeviceTypeId);
        var deviceType = new DeviceType(currentDevice.DeviceTypeId, deviceFamily);

        return _devicePropertyFilterFactory
            .GetDevicePropertyFilter(deviceType.Name)
            .GetFilteredPropertyItems(deviceFamily, currentDevice, _productService, _equipmentIdentifierService);
    }

    /// <summary>
    /// Same filtering as the private overload, but for a device the caller supplies.
    /// </summary>
    public IList<PropertyGridItem> GetFilteredPropertyItems(Device currentDevice)
    {
        if (currentDevice is null)
        {
            return null;
        }

        var deviceFamily = _productService.GetDeviceFamily(currentDevice.DeviceTypeId);
        var deviceType = new DeviceType(currentDevice.DeviceTypeId, deviceFamily);

        return _devicePropertyFilterFactory
            .GetDevicePropertyFilter(deviceType.Name)
            .GetFilteredPropertyItems(deviceFamily, currentDevice, _productService, _equipmentIdentifierService);
    }

    /// <summary>
    /// The article selector is offered only when a device is resolved and one of its modules has
    /// ModuleId exactly "ArticleSelector".
    /// </summary>
    private bool GetShowArticleSelector()
    {
        var currentDevice = GetCurrentDevice();

        if (currentDevice is null)
        {
            return false;
        }

        // A null service gives false rather than failing on the lookup below.
        if (_productApplicationService is null)
        {
            return false;
        }

        return _productApplicationService.GetModules(currentDevice, _solutionGraph)
                                         .Select(m => m.ModuleId)
                                         .Any(moduleName => moduleName == "ArticleSelector");
    }

    private bool GetShowConfigurator()
    {
        var currentDevice = GetCurrentDevice();

        if (currentDevice is null)
        {
            return false;
        }

        // A null service short-circuits through the null-conditional to null, and "is not null"
        // turns that into false.
        return _productApplicationService?.GetModule("Configurator", currentDevice, _solutionGraph) is not null;
    }

    /// <summary>
    /// Refresh runs in order: raise the busy flag, compute the visibility flags, build the meta
    /// infos, create the presenter, refresh it, notify, then clear the busy flag.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();

        IsAppModuleUndefine = true;

        // The DC 24V target depends only on the edition settings, not on the device. The other two
        // flags each call GetCurrentDevice on their own, so the state is read twice.
        var showGoToDc24VoltConfigurator = !_editionsService.IsAppModuleHidden("SolutionNavigation.Dc24VConfigurator");
        var showGoToArticleSelector = GetShowArticleSelector();
        var showGoToConfigurator = GetShowConfigurator();

        // Additional actions are always enabled here. The filter method is passed as a delegate,
        // not as a precomputed list.
        var metaInfos = new PropertiesPresenterMetaInfos
        {
            StateMachineClientBusiness = _stateMachineClientBusiness,
            ShowGoToDc24VoltConfigurator = showGoToDc24VoltConfigurator,
            ShowGoToArticleSelector = showGoToArticleSelector,
            ShowGoToConfigurator = showGoToConfigurator,
            DisableAdditionalActions = false,
            GetFilteredPropertyItems = GetFilteredPropertyItems,
            CommercialService = _commercialService,
            LocaleAppComponent = _localeAppComponent,
            TextAppComponent = _textAppComponent
        };

        ProjectDeviceProperties = ProjectDevicePropertiesPresenterFactory
                                  .GetProjectDevicePropertiesPresenter(metaInfos, _dialogService, _popupService,
                                                                       _keyboardService, _devicePropertiesStrategyRepository,
                                                                       _pluginDeviceAnalyzer, _pluginRepository, _textProvider,
                                                                       _commercialService,_technicalCompareService);

        // The null-conditional handles a null result from the factory. In that case the property
        // stays null but the change is still announced.
        ProjectDeviceProperties?.Refresh();

        // The property has a plain auto setter, so the change is raised here by hand.
        OnPropertyChanged(nameof(ProjectDeviceProperties));
        IsAppModuleUndefine = false;
    }

    public override void Reset()
    {
        base.Reset();

        // Nothing is disposed when no presenter exists, but base.Reset has already run.
        if (ProjectDeviceProperties is null)
        {
            return;
        }

        ProjectDeviceProperties?.Dispose();
        ProjectDeviceProperties = null;
    }
}
