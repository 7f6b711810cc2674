using Cyravex.Base.Prism.SelectionTool.Services;
using System.ComponentModel;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.SelectionTool.Helper;
using Cyravex.Base.SelectionTool.Message;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.SelectionTool.States;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.DesignPatterns;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.Plugin;
using Cyravex.Text;
using Cyravex.Transaction;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Modularity;

namespace Cyravex.Base.Prism.SelectionTool.Plugin;

/// <summary>
/// Wrapper for IModule objects, provides
/// it's own Prism commands and navigation
/// </summary>
public abstract class PluginModuleWrapperBase : IObserver, IModule, IHideableModule
{
    /// <summary>
    /// All available plugin modules are saved by their type.
    /// </summary>
    protected static readonly Dictionary<Type, PluginModule> Plugins = new();

    /// <summary>
    /// Instances of all wrapper
    /// </summary>
    private static readonly Dictionary<Type, PluginModuleWrapperBase> Instances = new();

    /// <summary>
    /// Connects IPluginModules with their respective parent PluginModules (if any).
    /// </summary>
    protected static readonly Dictionary<Type, Type> SubModuleParents = new();

    private readonly IDialogService _dialogService;

    private readonly IPopupService _popupService;

    private PluginWrapperViewModel? _wrappedViewModel;

    private readonly IChangeTrackingService _changeTracking;

    private readonly IGraphAccessorServices _graphAccessorServices;

    private readonly ISolutionGraph _solutionGraph;

    private readonly IStateMachineClientBusiness _stateMachineClientBusiness;

    private readonly INavigationManager _navigationManager;

    private readonly IStateMachineClientApplication _stateMachineClientApplication;

    private readonly IMessenger _messenger;

    private readonly IKeyboardService _keyboardService;

    private readonly IDevicePropertiesStrategyRepository _devicePropertiesStrategyRepository;

    private readonly IPluginDeviceAnalyzer _pluginDeviceAnalyzer;

    private readonly IPluginRepository _pluginRepository;

    private readonly ITextProvider<string> _textProvider;

    private readonly ICommercialService _commercialService;

    private readonly ITechnicalCompareService _technicalCompareService;

    private readonly ILocaleAppComponent _localeAppComponent;

    private readonly ITextAppComponent _textAppComponent;

    private readonly IProductService _productService;

    internal PluginModuleWrapperBase(IDialogService dialogService,
                                     IPopupService popupService,
                                     IChangeTrackingService changeTrackingService,
                                     IGraphAccessorServices graphAccessorServices,
                                     ISolutionGraph solutionGraph,
                                     IStateMachineClientBusiness stateMachineClientBusiness,
                                     INavigationManager navigationManager,
                                     IStateMachineClientApplication stateMachineClientApplication,
                                     IMessenger messenger,
                                     IKeyboardService keyboardService,
                                     IDevicePropertiesStrategyRepository devicePropertiesStrategyRepository,
                                     IPluginDeviceAnalyzer pluginDeviceAnalyzer,
                                     IPluginRepository pluginRepository,
                                     ITextProvider<string> textProvider,
                                     ICommercialService commercialService,
                                     ITechnicalCompareService technicalCompareService,
                                     ILocaleAppComponent localeAppComponent,
                                     ITextAppComponent textAppComponent,
                                     IProductService productService)
    {
        _dialogService = dialogService;
        _popupService = popupService;
        _changeTracking = changeTrackingService;
        _graphAccessorServices = graphAccessorServices;
        _solutionGraph = solutionGraph;
        _stateMachineClientBusiness = stateMachineClientBusiness;
        _navigationManager = navigationManager;
        _stateMachineClientApplication = stateMachineClientApplication;
        _messenger = messenger;
        _keyboardService = keyboardService;
        _devicePropertiesStrategyRepository = devicePropertiesStrategyRepository;
        _pluginDeviceAnalyzer = pluginDeviceAnalyzer;
        _pluginRepository = pluginRepository;
        _textProvider = textProvider;
        _commercialService = commercialService;
        _technicalCompareService = technicalCompareService;
        _localeAppComponent = localeAppComponent;
        _textAppComponent = textAppComponent;
        _productService = productService;

        //add module to instances to allow sub module selection on module selection
        Instances[WrappedModule.GetType()] = this;
    }

    /// <summary>
    /// Read in the constructor, so a derived class must be able to return it before its own
    /// constructor body has run.
    /// </summary>
    protected abstract PluginModule WrappedModule { get; }

    /// <summary>
    /// Creates an <see cref="IDevice"/> from <see cref="StateMachineClientBusiness.SelectedDevice"/>.
    /// Should be called everytime before passing a device to the plugin code.
    /// </summary>
    internal IReadOnlyDevice? CreateAccessorForCurrentDevice()
    {
        Device? currentDevice = GetSelectedDevice();
        if (currentDevice == null)
        {
            return null;
        }
        return new ReadOnlyDeviceAccessor(_graphAccessorServices, currentDevice);
    }

    /// <summary>
    /// Creates an <see cref="IReadOnlyAccessor"/> from <see cref="StateMachineClientBusiness.SelectedGroup"/>.
    /// Should be called everytime before passing a device to the plugin code.
    /// </summary>
    internal IReadOnlyExtensibleGroup? CreateAccessorForCurrentGroup()
    {
        ExtensibleGroup? currentGroup = GetSelectedExtensibleGroup();
        if (currentGroup == null)
        {
            return null;
        }
        return new ReadOnlyExtensibleGroupAccessor(_graphAccessorServices, currentGroup);
    }

    private IReadOnlyGraph CreateAccessorForGraph()
    {
        return new ReadOnlyGraphAccessor(_graphAccessorServices, _solutionGraph);
    }

    /// <summary>
    /// Get the Device currently selected in StateMachineClient.
    /// </summary>
    internal Device? GetSelectedDevice()
    {
        return _stateMachineClientBusiness.GetSelectedDevice();
    }

    /// <summary>
    /// Get the group currently selected in StateMachineClient.
    /// </summary>
    internal ExtensibleGroup? GetSelectedExtensibleGroup()
    {
        return _stateMachineClientBusiness.GetSelectedProject() as ExtensibleGroup;
    }

    /// <summary>
    /// The two checks are independent: a device module needs a selected device, and a group module
    /// needs a selected group. Any other module is applicable with no selection at all.
    /// </summary>
    private bool IsProgramModuleApplicableForBusinessObject(IReadOnlyDevice? currentDevice, IReadOnlyExtensibleGroup? currentGroup)
    {
        // If its a PropertiesModule and there is no device, nothing is applicable
        if (WrappedDeviceModule is not null && currentDevice is null)
        {
            return false;
        }

        // If its a Groupmodule and there is no group: nothing is applicable
        return WrappedGroupModule is null || currentGroup is not null;
    }

    private bool IsThisModule(string appModule)
    {
        return appModule == WrappedModule.ModuleId;
    }

    /// <summary>
    /// Method to externally set a PluginModule (e.g. of type <see cref="Cyravex.Plugin.GeneralPluginModule" />).<br />
    /// This method should only be called in the constructor of a derived class. <br />
    /// Use this method to register the wrapped PluginModule of type <see cref="Plugins" />
    /// </summary>
    /// <param name="module"> A PluginModule of the base type <see cref="PluginModule"/>. </param>
    /// <returns> </returns>
    public static bool RegisterPluginModule(PluginModule module)
    {
        // Registration is first-wins. A duplicate module type returns false and leaves the earlier
        // instance in place.
        if (Plugins.ContainsKey(module.GetType()))
        {
            return false;
        }

        Plugins.Add(module.GetType(), module);
        return true;
    }

    /// <summary>
    /// Method to externally set an IPluginModule <see cref="Cyravex.Plugin.PluginSubModule" /> to connect it with a <see cref="Cyravex.Plugin.PluginModule" /> as it's parent.<br />
    /// This method should only be called in the constructor of a derived class. <br />
    /// Use this method to register the wrapped PluginModule of type <see cref="Plugins" />
    /// </summary>
    /// <param name="module"> A <see cref="Cyravex.Plugin.PluginSubModule" />. </param>
    /// <param name="parent"> A derived class of <see cref="Cyravex.Plugin.PluginModule" />. </param>
    /// <returns> </returns>
    public static bool RegisterPluginModule(PluginSubModule module, PluginModule parent)
    {
        // The parent link is recorded only when the sub module itself was newly registered, so a
        // duplicate never overwrites an existing parent mapping.
        if (RegisterPluginModule(module))
        {
            SubModuleParents.Add(module.GetType(), parent.GetType());
            return true;
        }
        return false;
    }

    /// <summary>
    /// The wrapped module as <see cref="PluginDeviceModule"/>, if it is one.
    /// </summary>
    private PluginDeviceModule? WrappedDeviceModule
    {
        get => WrappedModule as PluginDeviceModule;
    }

    /// <summary>
    /// The wrapped module as <see cref="GeneralPluginModule"/>, if it is one.
    /// </summary>
    private GeneralPluginModule? WrappedGeneralModule
    {
        get => WrappedModule as GeneralPluginModule;
    }

    /// <summary>
    /// The wrapped module as <see cref="PluginGroupModule"/>, if it is one.
    /// </summary>
    private PluginGroupModule? WrappedGroupModule
    {
        get => WrappedModule as PluginGroupModule;
    }

    /// <summary>
    /// The wrapped module as <see cref="PluginSubModule"/>, if it is one.
    /// </summary>
    private PluginSubModule? WrappedSubModule
    {
        get => WrappedModule as PluginSubModule;
    }

    /// <summary>
    /// Called when IModule is selected, inside or outside projects, depending on the module type
    /// </summary>
    public void OnSelected(ApplicationModuleSelectedState state)
    {
        // Attaching here and detaching in OnUnselected limits change notifications to the time the
        // module is on screen.
        _changeTracking.Manager.Attach(this);

        // Create readonly accessors for device and group without refresh of any collections
        IReadOnlyDevice? viewDevice = CreateAccessorForCurrentDevice();
        IReadOnlyExtensibleGroup? viewGroup = CreateAccessorForCurrentGroup();

        // Variable to save nullable return value in
        INotifyPropertyChanged? maybeContent = null;

        IReadOnlyGraph viewGraph = CreateAccessorForGraph();

        // If it's a sub module, pass the current device to all parent modules to set the preferred module, then call the submodule for the given device.
        if (WrappedModule is PluginSubModule)
        {
            try
            {
                // This throws if the sub module was registered without a parent. The catch below
                // logs it and the content stays null.
                var parent = SubModuleParents[WrappedModule.GetType()];

                (Plugins[parent] as GeneralPluginModule)?.SetOnShowPreferredModule(WrappedModule);
                maybeContent = WrappedSubModule!.OnShow(viewGraph);
            }
            catch (Exception exception)
            {
                GLog.Error(this, new PluginModuleWrapperException("Exception during Plugin Module's OnShow", exception));
            }
        }
        // If it's a general module, don't show it as an extra menu entry, rather search for all sub modules of this general module and call them to a attach themselw
        else if (WrappedModule is GeneralPluginModule)
        {
            // Only the first sub module registered for this general module is selected. The
            // general module itself produces no content, so its wrapped content stays null unless
            // that sub module sets its own.
            if (SubModuleParents.Any(kvp => kvp.Value == WrappedGeneralModule!.GetType()))
            {
                var param = SubModuleParents.First(kvp => kvp.Value == WrappedGeneralModule!.GetType());

                // This throws if no wrapper exists for the sub module type, because Instances is
                // filled only by wrapper constructors.
                Instances[param.Key].OnSelected(state);
            }
        }
        else
        {
            try
            {
                if (IsProgramModuleApplicableForBusinessObject(viewDevice, viewGroup))
                {
                    // A device module whose device is missing never reaches here, because the
                    // applicability check already rejected it.
                    if (viewDevice is not null && WrappedDeviceModule is not null)
                    {
                        maybeContent = WrappedDeviceModule.OnShow(viewDevice);
                    }
                    else if (WrappedGroupModule is not null)
                    {
                        // The group cannot be null here, because the applicability check requires
                        // one for group modules.
                        maybeContent = WrappedGroupModule.OnShow(viewGroup!);
                    }
                    // Check for additional common interface
                    else if (WrappedModule is SideBarPluginModule hasMainContextMenu)
                    {
                        maybeContent = hasMainContextMenu.OnShow(viewGraph);
                    }
                }
                else
                {
                    ShowDebugMessage(viewDevice, viewGroup);
                }
            }
            catch (Exception exception)
            {
                GLog.Error(this, new PluginModuleWrapperException("Exception during Plugin Module's OnShow", exception));
            }
        }
        // Null content is still assigned, so a failed OnShow clears content left over from an
        // earlier selection.
        _wrappedViewModel!.WrappedContent = maybeContent;
        RefreshWrappedViewModel();
    }

    /// <summary>
    /// Called when IModule is unselected, inside or outside projects, depending on the module type
    /// </summary>
    public void OnUnselected(AppModuleUnselectedTechMessage message)
    {
        try
        {
            // The content may be null if OnShow failed or returned nothing. Exceptions from the
            // module are logged so that the reset and detach below always run.
            WrappedModule.OnHide(_wrappedViewModel!.WrappedContent!);
        }
        catch (Exception ex)
        {
            GLog.Error(ex, "Exception during Plugin Module's OnHide");
        }
        ResetWrappedViewModel();
        // Detaching comes last so that nothing reaches a module that is still half shown.
        _changeTracking.Manager.Detach(this);
    }

    private void RefreshWrappedViewModel()
    {
        _wrappedViewModel?.Refresh();
    }

    private void ResetWrappedViewModel()
    {
        _wrappedViewModel!.Reset();
    }

    private void ShowDebugMessage(IReadOnlyDevice? currentDevice, IReadOnlyExtensibleGroup? currentGroup)
    {
        if (currentDevice != null)
        {
            _ = $"Program module {WrappedGroupModule!.ModuleId} is not applicable for device {currentDevice.GetName()}.";
        }
        else if (currentGroup != null)
        {
            _ = $"Program module {WrappedDeviceModule!.ModuleId} is not applicable for group {currentGroup.GetName()}.";
        }
    }

    /// <summary>
    /// Tells whether this module is available for the current selection.
    /// </summary>
    public bool IsModuleVisible(Identifiable? selectedBusinessItem)
    {
        IReadOnlyDevice? currentDevice = CreateAccessorForCurrentDevice();
        IReadOnlyExtensibleGroup? currentGroup = CreateAccessorForCurrentGroup();

        // With no device and no group selected, only general and sub modules can be visible.
        // Device and group modules return false.
        if (currentDevice == null && currentGroup == null)
        {
            var currentGraph = CreateAccessorForGraph();
            if (WrappedModule is GeneralPluginModule)
            {
                return WrappedGeneralModule!.IsVisible(currentGraph);
            }
            return WrappedModule is PluginSubModule && WrappedSubModule!.IsVisible(currentGraph);
        }
        if (currentDevice != null)
        {
            // This assumes that a selected device implies a device module. Other module types
            // return false.
            return WrappedDeviceModule?.IsVisible(currentDevice) ?? false;
        }

        return WrappedGroupModule?.IsVisible(currentGroup!) ?? false;
    }

    /// <summary>
    /// Create ViewModels and commands and subscribe to Prism events.
    /// </summary>
    public void Initialize()
    {
        // The properties view models get the full service set. Every other module type gets the
        // plain wrapper view model.
        if (WrappedModule is CustomDevicePropertiesModule)
        {
            _wrappedViewModel = new PluginDevicePropertiesViewModel(WrappedModule,
                                                                    this,
                                                                    _dialogService,
                                                                    _popupService,
                                                                    _keyboardService,
                                                                    _devicePropertiesStrategyRepository,
                                                                    _pluginDeviceAnalyzer,
                                                                    _pluginRepository,
                                                                    _textProvider,
                                                                    _commercialService,
                                                                    _technicalCompareService,
                                                                    _localeAppComponent,
                                                                    _stateMachineClientBusiness,
                                                                    _textAppComponent,
                                                                    _productService);
        }
        else if (WrappedModule is AttachedDevicePropertiesModule)
        {
            _wrappedViewModel = new PluginDevicePropertiesViewModel(WrappedModule,
                                                                                                            this,
                                                                    _dialogService,
                                                                    _popupService,
                                                                    _keyboardService,
                                                                    _devicePropertiesStrategyRepository,
                                                                    _pluginDeviceAnalyzer,
                                                                    _pluginRepository,
                                                                    _textProvider,
                                                                    _commercialService,
                                                                    _technicalCompareService,
                                                                    _localeAppComponent,
                                                                    _stateMachineClientBusiness,
                                                                    _textAppComponent,
                                                                    _productService);
        }
        else if (WrappedModule is CustomGroupPropertiesModule)
        {
            _wrappedViewModel = new PluginGroupPropertiesViewModel(WrappedModule,
                                                                   ((CustomGroupPropertiesModule)WrappedModule).ShowDevices,
                                                                   this,
                                                                   _dialogService,
                                                                   _popupService,
                                                                   _keyboardService,
                                                                   _devicePropertiesStrategyRepository,
                                                                   _pluginDeviceAnalyzer,
                                                                   _pluginRepository,
                                                                   _textProvider,
                                                                   _commercialService,
                                                                   _technicalCompareService,
                                                                   _localeAppComponent,
                                                                   _stateMachineClientBusiness,
                                                                   _textAppComponent);
        }
        else
        {
            _wrappedViewModel = new PluginWrapperViewModel(WrappedModule, this);
        }
        // Registration must happen after the view model exists, because navigation holds this
        // instance.
        _navigationManager.RegisterModule(WrappedModule.ModuleId, _wrappedViewModel);

        // Both the project and the portal selection states route here, filtered to this module's
        // id.
        _stateMachineClientApplication.Subscribe<ModuleInProjectSelectedState>(OnSelected, state => IsThisModule(state.AppModule));
        _stateMachineClientApplication.Subscribe<ModuleInPortalSelectedState>(OnSelected, state => IsThisModule(state.AppModule));

        _messenger.Subscribe<AppModuleUnselectedTechMessage>(OnUnselected, message => IsThisModule(message.AppModule));
    }

    #region IObserver Members

    public void ObserverSubjectUpdated(object sender, object arg)
    {
        // Only change-tracking notifications shaped as a list of enumerables are handled. Any
        // other sender is ignored.
        if (sender is not List<IEnumerable<object>> enumerables)
        {
            return;
        }

        Device? currentDevice = GetSelectedDevice();
        ExtensibleGroup? currentGroup = GetSelectedExtensibleGroup();

        var contextName = _changeTracking.Manager.Transaction.ContextName;

        GraphChangeSet updatedDevicesAndConnections;
        // A device selection takes precedence over a group selection when the change set is
        // scoped.
        if (currentDevice is not null)
        {
            // Call OnChange with current concrete device property module
            updatedDevicesAndConnections = GraphChangeSetHelper.GetChangeSet(sender, contextName, currentDevice);
        }
        else if (currentGroup is not null)
        {
            updatedDevicesAndConnections = GraphChangeSetHelper.GetChangeSet(sender, contextName, currentGroup);
        }
        else
        {
            updatedDevicesAndConnections = GraphChangeSetHelper.GetChangeSet(sender, contextName);
        }

        // Exit if no devices, connections were touched by current transaction
        if (!updatedDevicesAndConnections.HasChanges)
        {
            return;
        }

        try
        {
            // Call OnChange with general module
            WrappedModule.OnChange(_wrappedViewModel!.WrappedContent!, updatedDevicesAndConnections);
        }
        catch (Exception ex)
        {
            GLog.Error(ex, "Exception during Plugin Module's OnChange");
        }

        RefreshWrappedViewModel();
    }

    #endregion
}
